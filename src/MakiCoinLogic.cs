/*
 * Implements a one-time collectible coin. On first contact with the player it marks itself
 * collected in its save data and sets one of the player's coin flags, chosen by the active scene's
 * build index and Noumber. It then refreshes the coin UI, plays the collect animation and sound,
 * and deactivates itself two seconds later. When a save is loaded with collected already set,
 * StartPostSaveLoad hides the object at once, so a taken coin does not reappear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class MakiCoinSave
{
    public bool collected;
}


public class MakiCoinLogic : SaveableMonoBehaviour<MakiCoinSave>
{
    /// <summary>
    /// Selects which of the four per-scene flags to set, from 0 to 3. Any other value sets no
    /// player flag, but the coin is still marked collected and disappears.
    /// </summary>
    public int Noumber;

    protected override void StartPostSaveLoad()
    {
        if (save.collected)
        {
            gameObject.SetActive(false);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The collected check stops repeat contacts during the two-second collect animation from
        // replaying the sound and UI refresh.
        if (collision.gameObject.CompareTag("Player") && !save.collected)
        {
            save.collected = true;

            // Build index 1 sets the unsuffixed flags, 4 the _Plantania flags, 5 the _Vulkan flags
            // and 3 the _Harbonia flags. The flag number is Noumber + 1, so Noumber 2 in scene 4
            // sets MakiCoin3_Plantania. In any other scene no player flag changes.
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                if (Noumber == 0)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin1 = true;
                }
                if (Noumber == 1)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin2 = true;
                }
                if (Noumber == 2)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin3 = true;
                }
                if (Noumber == 3)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin4 = true;
                }
            }
            
            if (SceneManager.GetActiveScene().buildIndex == 4)
            {
                if (Noumber == 0)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin1_Plantania = true;
                }
                if (Noumber == 1)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin2_Plantania = true;
                }
                if (Noumber == 2)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin3_Plantania = true;
                }
                if (Noumber == 3)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin4_Plantania = true;
                }
            }

            if (SceneManager.GetActiveScene().buildIndex == 5)
            {
                if (Noumber == 0)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin1_Vulkan = true;
                }
                if (Noumber == 1)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin2_Vulkan = true;
                }
                if (Noumber == 2)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin3_Vulkan = true;
                }
                if (Noumber == 3)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin4_Vulkan = true;
                }
            }


            if (SceneManager.GetActiveScene().buildIndex == 3)
            {
                if (Noumber == 0)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin1_Harbonia = true;
                }
                if (Noumber == 1)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin2_Harbonia = true;
                }
                if (Noumber == 2)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin3_Harbonia = true;
                }
                if (Noumber == 3)
                {
                    collision.gameObject.GetComponent<Player>().save.MakiCoin4_Harbonia = true;
                }
            }


            // Player is read from the collider's own GameObject, so it must sit on the same object
            // as the collider tagged "Player".
            collision.gameObject.GetComponent<Player>().RefreshMakiCoinUI();
            GetComponent<Animator>().SetTrigger("Collect");
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_MakiCoinCollect(transform.position);
            // The two-second delay lets the Collect animation play before the coin is hidden.
            Invoke("Deactivate", 2f);
        }
    }
    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
