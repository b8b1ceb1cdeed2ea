/*
 * Turns the object into an interactable collectible coin. While the player is inside the trigger
 * and the coin is not yet found, a prompt animator is shown and the sprite switches to the
 * highlight material. Pressing E or the controller interact button then collects the coin: it sets
 * the player's MakiCoin2_Harbonia flag, refreshes the coin UI, plays a sound and records
 * coinGefunden in this object's save data. Once coinGefunden is set, later enter and exit events
 * no longer show the prompt.
 */
using UnityEngine;

[System.Serializable]
public class MakiCoinHinterGemäldeData
{
    public bool coinGefunden;
}
public class MakiCoinHinterGemälde : SaveableMonoBehaviour<MakiCoinHinterGemäldeData>
{
    public Animator InteractionPrompt;
    public bool inRange;

    protected override void StartPostSaveLoad()
    {
    }

    private void Update()
    {
        // Input is polled every frame but gated by inRange. TakeMakiCoin clears inRange, so a
        // later key press cannot collect the coin twice.
        if ((inRange && Input.GetKeyDown(KeyCode.E)) || (inRange && Input.GetButtonDown("ControllerInteract")))
        {
            TakeMakiCoin();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !save.coinGefunden)
        {
            inRange = true;

            // Cancels a closePrompt still pending from a recent exit, so it cannot hide the prompt
            // just opened. Deactivating first forces a fresh activation even if the prompt was
            // still active.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }


    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !save.coinGefunden)
        {
            inRange = false;

            InteractionPrompt.SetTrigger("Close");
            // Hiding is delayed by 0.1 s so the Close trigger gets time to play first.
            Invoke("closePrompt", 0.1f);
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    public void TakeMakiCoin()
    {
        inRange = false;
        FindObjectOfType<Player>().save.MakiCoin2_Harbonia = true;
        FindObjectOfType<Player>().RefreshMakiCoinUI();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_MakiCoinCollect(transform.position);

        save.coinGefunden = true;

        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
    }

    
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
