/*
 * Runs a chest that the player opens with the interact key or the controller button while inside
 * its trigger. Opening swaps the sprite and freezes the player, then shows the popup for the
 * configured item 0.3 s later. On load, the saved opened flag restores the open sprite, but
 * openChest does not set that flag for Sense chests. Closing the popup with the OK button or
 * controller jump resumes time and fades the panel. After 0.5 s it either starts the sense
 * tutorial, when a LockDoorEvent is attached, or gives control back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Truhe :SaveableMonoBehaviour<TruheSaveData>
{
    /// <summary>
    /// True while the player is inside the trigger of a chest that can still be opened; Update only
    /// accepts input while this is set.
    /// </summary>
    private bool inRange; 
    /// <summary>
    /// Marks that this chest opened the current popup, so only this chest reacts to the controller
    /// close button.
    /// </summary>
    private bool popupOpenedHere;
    public Sprite closedSprite;
    public Sprite openedSprite;
    private UIManager ui;
    private LockDoorEvent eventForDoorLock;
    private GameObject Player;
    public Animator InteractionPrompt;
    public enum item {Sense=0 , Coins=1, HeilTrank = 2, SchildTrank = 3, SpeedTrank = 4, StärkeTrank = 5, Perlenkette = 6 }
    public item chestItem;
    public int coinAmount;
    /// <summary>
    /// Set once the popup is closed through closeFoundItemUI; after that, the controller button no
    /// longer closes a popup from this chest.
    /// </summary>
    public bool senseErhalten;

    protected override void StartPostSaveLoad()
    {
        Player = GameObject.FindWithTag("Player");
        ui=GameObject.Find("UI Manager").GetComponent<UIManager>();
        if (GetComponent<LockDoorEvent>())
        {
            eventForDoorLock = GetComponent<LockDoorEvent>();
        }
        if (save.opened)
        {
            // If the chest was opened but the player's save still lacks the key, Key1 is shown
            // again.
            if (!Player.GetComponent<Player>().save.TemuZellenKeyFound && chestItem == item.Sense)
            {
                eventForDoorLock.Key1.SetActive(true);
            }

            GetComponent<SpriteRenderer>().sprite = openedSprite;
            // An opened chest, or one the player is not near, starts with its prompt closed;
            // closePrompt deactivates it 0.1 s later so the Close animation can play first.
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);

        }
        if (inRange != true)
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
        }
    }

    public void openChest()
    {

        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        popupOpenedHere = true;
        // Sense chests are not marked opened here, so only their open sprite stops them being
        // opened again in this session.
        if (chestItem != item.Sense)
        {
            save.opened = true;
        }
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().OpenChestSound();
        Player.GetComponent<Player>().canMove = false;
        GetComponent<SpriteRenderer>().sprite = openedSprite;
        Invoke("openChestUI", 0.3f);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

    }

        public void openChestUI()
        {
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            if (chestItem == item.Coins)
            {
                ui.ShowCoinsItemPopUp(coinAmount);

            }


        if(chestItem == item.HeilTrank)
            {
            ui.ShowTrankItemPopUp("Heiltrank");
        }

            if (chestItem == item.SpeedTrank)
            {
            ui.ShowTrankItemPopUp("Speedtrank");
             }

            if (chestItem == item.StärkeTrank)
            {
            ui.ShowTrankItemPopUp("Stärketrank");
        }

        if (chestItem == item.SchildTrank)
            {
            ui.ShowTrankItemPopUp("Schildtrank");
            }
        
        if(chestItem == item.Perlenkette)
        {
            ui.ShowPerlenKetteItemPopUp();
        }
        
            if (chestItem == item.Sense)
            {
                ui.ShowSenseItemPopUp();
             
            }
        
        // Only non-Sense items trigger a player save at this point.
        if (chestItem != item.Sense)
        {

        Player.GetComponent<Player>().Save();
        }
        // Clearing the listeners before adding one keeps repeated openings from stacking close
        // handlers on the shared OK button.
        ui.OKButton.onClick.RemoveAllListeners();
        ui.OKButton.onClick.AddListener(closeFoundItemUI);



    }
   
    private void Update()
    {
        // The open-sprite check is what blocks reopening a Sense chest, because its opened flag
        // stays false.
        if (inRange && Input.GetKeyDown(Player.GetComponent<Player>().save.InteractKey) && save.opened != true && GetComponent<SpriteRenderer>().sprite != openedSprite && Player.GetComponent<Player>().canMove == true)
        {
            openChest();
        }

        if (inRange && Input.GetButtonDown("ControllerInteract") && save.opened != true && GetComponent<SpriteRenderer>().sprite != openedSprite && Player.GetComponent<Player>().canMove == true)
        {
            openChest();
        }

        if (popupOpenedHere && Input.GetButtonDown("ControllerJump") && ui.FoundItemPanel.activeInHierarchy == true && Time.timeScale == 0 && senseErhalten != true)
        {
            closeFoundItemUI();

        }
    }

    public void closeFoundItemUI()
    {
        // Acts only while time is paused, so a second press during the fade does nothing. Time is
        // restored before the Invoke because Invoke runs on scaled time and would not fire at
        // timeScale 0.
        if (Time.timeScale == 0)
        {
            senseErhalten = true;
            Time.timeScale = 1;
            ui.FoundItemPanelAnim.SetTrigger("Close");
            Invoke("closeUI", 0.5f);
            ui.OKButton.onClick.RemoveAllListeners();
            
        }
        
    }

    public void closeUI()
    {
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);
        // Chests with a LockDoorEvent hand over to the sense tutorial instead of restoring
        // movement and hiding the cursor here.
        if (GetComponent<LockDoorEvent>())
        {
            FindObjectOfType<UIManager>().openSenseTutorial();
        }
        else
        {

        Player.GetComponent<Player>().canMove = true;
        Cursor.visible = false;
        }

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && save.opened != true && GetComponent<SpriteRenderer>().sprite != openedSprite)
        {
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            inRange = true;
            // Cancelling a pending closePrompt and toggling the prompt off and on shows it again
            // with its animation restarted.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            inRange = false;
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
