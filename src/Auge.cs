/*
 * Builds a bridge when an object tagged "Vase" hits this eye. After 0.1 s MoveUIIn closes the eye
 * and freezes the player. After 2 s more, BuildBridge activates each bridge part 0.3 s apart with
 * a spawn effect. One second later it restores the UI and stores finished. On load, a finished
 * save shows the closed eye and the whole bridge at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AugeSaveData
{
    public bool finished;
}

public class Auge : SaveableMonoBehaviour<AugeSaveData>
{
    //Assets
    public Sprite ClosedEyeSprite;

    //GameObjects
    public GameObject Player;
    public GameObject Brücke;
    public GameObject[] BrückenParts;
    public GameObject SpawnVFX;
    public Animator EventUI;
    public AudioSource eventAudio;
    public AudioSource BridgeBuildAudio;

    //Steuerung
    bool used;

    protected override void StartPostSaveLoad()
    {
        if (save.finished == true)
        {
            used = true;
            GetComponent<SpriteRenderer>().sprite = ClosedEyeSprite;
            Brücke.SetActive(true);
            foreach (GameObject BrückenPart in BrückenParts)
            {
                BrückenPart.SetActive(true);
            }

        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Vase" && used == false)
        {
            Invoke("MoveUIIn", 0.1f);
            used = true;
           
        }
    }

    public void MoveUIIn()
    {
        Player.GetComponent<Player>().DeactivateUIBeforeCutscene();
        
        if (EventUI.gameObject.activeInHierarchy == false) {
            EventUI.gameObject.SetActive(true);
        }

        GetComponent<SpriteRenderer>().sprite = ClosedEyeSprite;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();
        Invoke("startBuildBridge", 2f);
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
       
      
    }

    public void startBuildBridge()
    {
         StartCoroutine(BuildBridge());
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public void MoveOutUI()
    {
        Player.GetComponent<Player>().ActivateUIAfterCutscene();
        EventUI.SetTrigger("EndEvent");
        Invoke("DeactivateCutsceneUI", 0.5f);
        Player.GetComponent<Player>().canMove = true;
    }

    public void DeactivateCutsceneUI()
    {
        EventUI.gameObject.SetActive(false);
    }


    /// <summary>
    /// The player's velocity is zeroed on every part so they stay still during the sequence.
    /// </summary>
    public IEnumerator BuildBridge()
    {
        Brücke.SetActive(true);

        foreach (GameObject BrückenPart in BrückenParts)
        {
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Instantiate(SpawnVFX, BrückenPart.transform.position, Quaternion.identity);
            BrückenPart.SetActive(true);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Spawn();
            yield return new WaitForSeconds(0.3f);
        }

        yield return new WaitForSeconds(1f);

        MoveOutUI();
        // Stored only after the whole bridge is built and the UI is released.
        save.finished = true;
        Player.GetComponent<Player>().Save();
    }

}
