/*
 * Each frame, Update reads the raw Horizontal and Vertical axes and the ControllerJump button,
 * moves a selection through whichever UI panels are active, and fires the chosen button's onClick.
 * The panels are the two dialog answer buttons, the game-over revive/menu pair, a shop grid of
 * four item buttons plus a close button, the elevator button list and the found-item button. A
 * panel reacts only while its GameObject is active in the hierarchy; the dialog also needs a check
 * on the left answer button's local y position. The shared flag controllerBackToMiddle makes one
 * stick tilt count as exactly one step: every move clears it, and it is set again only when both
 * axes read exactly zero. The index fields keep their values between frames and between openings,
 * and the public Select methods reapply the stored index when a panel opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ControllerAntwortManager : MonoBehaviour
{
    //Dialog System
    [Header("Dialog System")]
    public Button AntwortBtnLinks;
    /// <summary>
    /// Together with AntwortBtnLinks, this forms the dialog pair. Index 0 means the left answer and
    /// 1 means the right one; any other value selects nothing and makes Update ignore stick and
    /// submit input for the dialog.
    /// </summary>
    public Button AntwortBtnRechts;
    public int Index;
    //GameOver UI
    [Header("Game Over System")]
    public Button ReviveBtn;
    public Button MenuBtn;
    /// <summary>
    /// 0 means ReviveBtn and 1 means MenuBtn. Update resets it to 0 whenever the EventSystem
    /// selection is on neither button.
    /// </summary>
    public int GameOverUIIndex;


    //Shop System
    [Header("Shop System")]
    public int ShopBtnIndex;
    /// <summary>
    /// ShopBtnIndex 0 to 3 indexes the ShopBtns list of the active shop, arranged as 0 and 1 on the
    /// top row and 2 and 3 below them. The value 4 stands for this close button. Only the close
    /// button is actually selected in the EventSystem; item entries are shown through
    /// ShowItemInfoUI instead.
    /// </summary>
    public Button ShopCloseBtn;
    public GameObject DialogUI;
    public GameObject ShopUI;
    public GameObject AufzugUI;
    public GameObject DartEndUI;
    public GameObject BilliardEndUI;

    /// <summary>
    /// Set once the dialog selection has been applied, so the auto-select near the end of Update
    /// runs only once per opening. It is cleared when the answer buttons drop to a local y of -800
    /// or lower, which lets the next opening select again.
    /// </summary>
    public bool DialogButtonSelected;

    /// <summary>
    /// The two shop references run separate but identical blocks over the same ShopUI and share
    /// ShopBtnIndex. Each block runs only while its reference is non-null.
    /// </summary>
    public ShopLogic shop;
    /// <summary>
    /// Starts true so the very first tilt registers. It is reset only when both axes are exactly 0,
    /// so a stick resting at 0.2 neither moves the selection nor re-arms it.
    /// </summary>
    public bool controllerBackToMiddle = true;

    public Shop_Boot shop_Wasserwelt;

    //Aufzug UI
    [Header("Aufzug Buttons")]
    public List<Button> AufzugButtons;
    /// <summary>
    /// Must stay within the range of AufzugButtons, because it indexes the list directly. Update
    /// wraps it at both ends.
    /// </summary>
    public int AufzugButtonIndex;

    //play Button Found Item
    [Header("Found Item Button")]
    public Button FoundItemButton;
    public GameObject FoundItemUI;



    /// <summary>
    /// Selects the answer stored in Index and marks the dialog as handled. The flag is set even
    /// when Index is neither 0 nor 1, so the auto-select in Update will not retry each frame.
    /// </summary>
    public void SelectButtonWhenDialogOpened()
    {
        if (Index == 0)
        {
            AntwortBtnLinks.Select();
        }
        else if (Index == 1)
        {
            AntwortBtnRechts.Select();
        }
        DialogButtonSelected = true;
    }

    /// <summary>
    /// Selects the button stored in GameOverUIIndex. Values other than 0 or 1 select nothing, but
    /// Update will then force the selection back to ReviveBtn while the panel is active.
    /// </summary>
    public void SelectButtonWhenGameOverIsOpened()
    {
        if (GameOverUIIndex == 0)
        {
            ReviveBtn.Select();
        }
        else if (GameOverUIIndex == 1)
        {
            MenuBtn.Select();
        }
    }

    /// <summary>
    /// Needs AufzugButtons to hold at least one button and AufzugButtonIndex to be a valid index,
    /// because the list indexer throws otherwise.
    /// </summary>
    public void SelectButtonWhenAufzugUIOpened()
    {
        AufzugButtons[AufzugButtonIndex].Select();
    }

    /// <summary>
    /// The sections below run in a fixed order every frame and are not exclusive. If several panels
    /// are active at once, each one reads the same input, but only the first to clear
    /// controllerBackToMiddle gets a navigation step.
    /// </summary>
    void Update()
    {
        // Re-arms navigation only when the stick or keys are fully released on both axes.
        if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0)
        {
            controllerBackToMiddle = true;
        }
        // The dialog counts as open while the left answer button sits at a local y of -360 or
        // higher and its parent is active. A button parked at -800 is therefore treated as hidden.
        if (AntwortBtnLinks.transform.localPosition.y >= -360 && AntwortBtnLinks.transform.parent.gameObject.activeInHierarchy)
        {
            if (Index == 0)
            {
                // Tilting right past 0.3 moves from the left answer to the right one, and the left
                // branch below does the reverse. Pushing toward the side that is already selected
                // does nothing, so the selection does not wrap.
                if (Input.GetAxisRaw("Horizontal") > 0.3f && controllerBackToMiddle)
                {
                    controllerBackToMiddle = false;
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    Index = 1;
                    AntwortBtnRechts.Select();
                }
            }
            else if (Index == 1)
            {
                if (Input.GetAxisRaw("Horizontal") < -0.3f && controllerBackToMiddle)
                {
                    controllerBackToMiddle = false;
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    Index = 0;
                    AntwortBtnLinks.Select();
                }
            }

            // Submitting marks the dialog as handled before invoking the click, so the auto-select
            // later in this frame does not overwrite the choice.
            if (Input.GetButtonDown("ControllerJump"))
            {
                DialogButtonSelected = true;
                if (Index == 0)
                {
                    AntwortBtnLinks.onClick.Invoke();
                }
                else if (Index == 1)
                {
                    AntwortBtnRechts.onClick.Invoke();
                }
            }
        }






        // The game-over panel is detected through the parent of ReviveBtn.
        if (ReviveBtn.transform.parent.gameObject.activeInHierarchy)
        {
            // If the mouse or another panel has taken the selection, for example leaving it null,
            // the selection snaps back to ReviveBtn. This happens before navigation, so a stray
            // selection always restarts on revive.
            if (EventSystem.current.currentSelectedGameObject != MenuBtn.gameObject && EventSystem.current.currentSelectedGameObject != ReviveBtn.gameObject)
            {
                GameOverUIIndex = 0;
                ReviveBtn.Select();
            }

            // The up check runs before the down check. After an up move sets the index to 0, the
            // following block sees 0 but controllerBackToMiddle is already false, so the same tilt
            // cannot bounce the selection back to the menu button.
            if (GameOverUIIndex == 1)
            {
                // Up selects revive and down selects menu, so the two are navigated as a vertical
                // pair.
                if (Input.GetAxisRaw("Vertical") > 0.3f && controllerBackToMiddle)
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    controllerBackToMiddle = false;
                    GameOverUIIndex = 0;
                    ReviveBtn.Select();
                }
            }
            if (GameOverUIIndex == 0)
            {
                if (Input.GetAxisRaw("Vertical") < -0.3f && controllerBackToMiddle)
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    controllerBackToMiddle = false;
                    GameOverUIIndex = 1;
                    MenuBtn.Select();
                }
            }


            // Fires the button stored in GameOverUIIndex rather than whatever the EventSystem has
            // selected.
            if (Input.GetButtonDown("ControllerJump"))
            {
                if (GameOverUIIndex == 0)
                {
                    ReviveBtn.onClick.Invoke();
                }
                else if (GameOverUIIndex == 1)
                {
                    MenuBtn.onClick.Invoke();
                }
            }
        }





        // Controller navigation in the shop works only when ShopBtns holds exactly 4 entries; any
        // other count leaves the shop without stick or submit handling.
        if (ShopUI.activeInHierarchy && shop != null)
        {
            if (shop.ShopBtns.Count == 4)
            {

                // Up moves a top-row item (0 or 1) to the close button (4), a bottom-row item to
                // the item above it, and the close button to item 2. Example: starting at 3, up
                // goes to 1, up again to 4, and up again to 2. Moving to the close button clears
                // the item info by passing null.
                if (Input.GetAxisRaw("Vertical") > 0.3f && controllerBackToMiddle)
                {
                    controllerBackToMiddle = false;
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    if (ShopBtnIndex == 0)
                    {
                        ShopBtnIndex = 4;
                        ShopCloseBtn.Select();
                        shop.ShowItemInfoUI(null);
                    }

                    else if (ShopBtnIndex == 1)
                    {
                        ShopBtnIndex = 4;
                        ShopCloseBtn.Select();
                        shop.ShowItemInfoUI(null);
                    }

                    else if (ShopBtnIndex == 2)
                    {
                        ShopBtnIndex = 0;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                    else if (ShopBtnIndex == 3)
                    {
                        ShopBtnIndex = 1;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 4)
                    {
                        ShopBtnIndex = 2;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                }

                // Down mirrors up: 0 goes to 2, 1 goes to 3, either bottom item goes to 4, and 4
                // goes to 0. With both directions defined, the close button sits on a vertical
                // loop with the grid.
                if (Input.GetAxisRaw("Vertical") < -0.3f && controllerBackToMiddle)
                {
                    controllerBackToMiddle = false;
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    if (ShopBtnIndex == 0)
                    {
                        ShopBtnIndex = 2;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 1)
                    {
                        ShopBtnIndex = 3;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                    else if (ShopBtnIndex == 2)
                    {
                        ShopBtnIndex = 4;
                        ShopCloseBtn.Select();
                        shop.ShowItemInfoUI(null);
                    }

                    else if (ShopBtnIndex == 3)
                    {
                        ShopBtnIndex = 4;
                        ShopCloseBtn.Select();
                        shop.ShowItemInfoUI(null);
                    }

                    else if (ShopBtnIndex == 4)
                    {
                        ShopBtnIndex = 0;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                }


                // Left and right share one mapping because the grid has only two columns: each
                // press swaps 0 with 1 or 2 with 3. On the close button (4), neither direction has
                // a branch, so nothing changes apart from the sound and clearing the flag.
                if (Input.GetAxisRaw("Horizontal") < -0.3f && controllerBackToMiddle)
                {
                    controllerBackToMiddle = false;
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    if (ShopBtnIndex == 0)
                    {
                        ShopBtnIndex = 1;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 1)
                    {
                        ShopBtnIndex = 0;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 2)
                    {
                        ShopBtnIndex = 3;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 3)
                    {
                        ShopBtnIndex = 2;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                }

                // Identical to the left mapping above; with two columns, either direction lands on
                // the other item in the same row.
                if (Input.GetAxisRaw("Horizontal") > 0.3f && controllerBackToMiddle)
                {
                    controllerBackToMiddle = false;
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    if (ShopBtnIndex == 0)
                    {
                        ShopBtnIndex = 1;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 1)
                    {
                        ShopBtnIndex = 0;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 2)
                    {
                        ShopBtnIndex = 3;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 3)
                    {
                        ShopBtnIndex = 2;
                        shop.ShowItemInfoUI(shop.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                }

                // Submitting at 4 closes whichever shops are set. Any other index invokes the
                // onClick of the item button in ShopBtns at that index.
                if (Input.GetButtonDown("ControllerJump"))
                {
                    if (ShopBtnIndex == 4)
                    {
                        if (shop != null)
                        {
                            shop.CloseShop();
                        }
                        if (shop_Wasserwelt != null)
                        {
                            shop_Wasserwelt.CloseShop();
                        }
                    }
                    else
                    {
                        shop.ShopBtns[ShopBtnIndex].onClick.Invoke();
                    }
                }
            }
        }





        // Repeats the shop block above for shop_Wasserwelt with the same index mapping.
        // ShopBtnIndex is shared, so the position carries over if both shops are set.
        if (shop_Wasserwelt != null && ShopUI.activeInHierarchy)
        {
            if (shop_Wasserwelt.ShopBtns.Count == 4)
            {

                if (Input.GetAxisRaw("Vertical") > 0.3f && controllerBackToMiddle)
                {
                    controllerBackToMiddle = false;
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    if (ShopBtnIndex == 0)
                    {
                        ShopBtnIndex = 4;
                        ShopCloseBtn.Select();
                        shop_Wasserwelt.ShowItemInfoUI(null);
                    }

                    else if (ShopBtnIndex == 1)
                    {
                        ShopBtnIndex = 4;
                        ShopCloseBtn.Select();
                        shop_Wasserwelt.ShowItemInfoUI(null);
                    }

                    else if (ShopBtnIndex == 2)
                    {
                        ShopBtnIndex = 0;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                    else if (ShopBtnIndex == 3)
                    {
                        ShopBtnIndex = 1;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 4)
                    {
                        ShopBtnIndex = 2;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                }

                if (Input.GetAxisRaw("Vertical") < -0.3f && controllerBackToMiddle)
                {
                    controllerBackToMiddle = false;
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    if (ShopBtnIndex == 0)
                    {
                        ShopBtnIndex = 2;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 1)
                    {
                        ShopBtnIndex = 3;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                    else if (ShopBtnIndex == 2)
                    {
                        ShopBtnIndex = 4;
                        ShopCloseBtn.Select();
                        shop_Wasserwelt.ShowItemInfoUI(null);
                    }

                    else if (ShopBtnIndex == 3)
                    {
                        ShopBtnIndex = 4;
                        ShopCloseBtn.Select();
                        shop_Wasserwelt.ShowItemInfoUI(null);
                    }

                    else if (ShopBtnIndex == 4)
                    {
                        ShopBtnIndex = 0;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                }


                if (Input.GetAxisRaw("Horizontal") < -0.3f && controllerBackToMiddle)
                {
                    controllerBackToMiddle = false;
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    if (ShopBtnIndex == 0)
                    {
                        ShopBtnIndex = 1;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 1)
                    {
                        ShopBtnIndex = 0;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 2)
                    {
                        ShopBtnIndex = 3;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 3)
                    {
                        ShopBtnIndex = 2;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                }

                if (Input.GetAxisRaw("Horizontal") > 0.3f && controllerBackToMiddle)
                {
                    controllerBackToMiddle = false;
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    if (ShopBtnIndex == 0)
                    {
                        ShopBtnIndex = 1;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 1)
                    {
                        ShopBtnIndex = 0;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 2)
                    {
                        ShopBtnIndex = 3;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }

                    else if (ShopBtnIndex == 3)
                    {
                        ShopBtnIndex = 2;
                        shop_Wasserwelt.ShowItemInfoUI(shop_Wasserwelt.ShopBtns[ShopBtnIndex].GetComponent<ShopItem>());
                    }
                }

                if (Input.GetButtonDown("ControllerJump"))
                {
                    if (ShopBtnIndex == 4)
                    {
                        if (shop != null)
                        {
                            shop.CloseShop();
                        }
                        if (shop_Wasserwelt != null)
                        {
                            shop_Wasserwelt.CloseShop();
                        }
                    }
                    else
                    {
                        shop_Wasserwelt.ShopBtns[ShopBtnIndex].onClick.Invoke();
                    }
                }
            }
        }




        // Elevator navigation works as a ring: both vertical directions wrap around the ends of
        // AufzugButtons.
        if (AufzugUI.gameObject.activeInHierarchy)
        {
            // A positive Vertical value increments the index and wraps from the last entry to 0.
            // Example: with 3 buttons, index 2 goes to 0.
            if (Input.GetAxisRaw("Vertical") > 0.3f && controllerBackToMiddle)
            {
                controllerBackToMiddle = false;
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                if (AufzugButtonIndex == AufzugButtons.Count - 1)
                {
                    AufzugButtonIndex = 0;
                }
                else
                {
                    AufzugButtonIndex++;
                }
                AufzugButtons[AufzugButtonIndex].Select();
            }

            // A negative Vertical value decrements the index and wraps from 0 to Count - 1.
            // Example: with 3 buttons, index 0 goes to 2.
            if (Input.GetAxisRaw("Vertical") < -0.3f && controllerBackToMiddle)
            {
                controllerBackToMiddle = false;
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                if (AufzugButtonIndex == 0)
                {
                    AufzugButtonIndex = AufzugButtons.Count - 1;
                }
                else
                {
                    AufzugButtonIndex--;
                }
                AufzugButtons[AufzugButtonIndex].Select();
            }

            if (Input.GetButtonDown("ControllerJump"))
            {
                AufzugButtons[AufzugButtonIndex].onClick.Invoke();
            }
        }










        // Auto-selects the stored answer the first time the dialog is seen as open, which is also
        // what re-enables selection after each reopening.
        if (!DialogButtonSelected && AntwortBtnLinks.transform.localPosition.y >= -360 && AntwortBtnLinks.transform.parent.gameObject.activeInHierarchy)
        {
            SelectButtonWhenDialogOpened();
        }


        // Once the answer buttons have moved down to -800 or below, the dialog is treated as
        // closed. The EventSystem selection is cleared only if it is still on one of the answer
        // buttons, so selections made by other panels are left alone.
        if (DialogButtonSelected && AntwortBtnLinks.transform.localPosition.y <= -800 && AntwortBtnLinks.transform.parent.gameObject.activeInHierarchy)
        {
            DialogButtonSelected = false;
            if (EventSystem.current.currentSelectedGameObject == AntwortBtnLinks.gameObject)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }

            if (EventSystem.current.currentSelectedGameObject == AntwortBtnRechts.gameObject)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }


        // The found-item button accepts ControllerJump or the Space key, and only while it is
        // interactable and its panel is active.
        if (FoundItemButton.interactable && FoundItemUI.activeInHierarchy)
        {
            if (Input.GetButtonDown("ControllerJump")|| Input.GetKeyDown(KeyCode.Space))
            {
                FoundItemButton.onClick.Invoke();
            }
        }

    }
}
