/*
 * Handles entering an island scene from the water world, either through a sign the player confirms
 * or on contact. When the player enters the trigger, the sign shows the island's name in the
 * chosen language, a random percentage and the collected coins. Confirming with E or the
 * controller button fades out, writes the target dungeon, room and spawn points into the save, and
 * saves. EnterIsland then loads SceneIndex two seconds later. SceneIndex serves both as the
 * dungeon number stored in the save and as the build index passed to SceneManager.LoadScene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IslandTurnToPlayer : MonoBehaviour
{
    public string InselName;
    public string InselName_Englisch;
    public int SceneIndex;
    /// <summary>
    /// Set true by OnTriggerEnter in sign mode and cleared by OnTriggerExit or while the ship flag
    /// is set. Update accepts the confirm input only while it is true.
    /// </summary>
    public bool inRange;
    /// <summary>
    /// Cached in Start. Update and both trigger handlers read p.save with no null check, so a
    /// Player must exist in the scene when Start runs.
    /// </summary>
    Player p;
    /// <summary>
    /// Must be true for either trigger path to react at all.
    /// </summary>
    public bool canEnter;
    /// <summary>
    /// Picks the trigger path: false shows the sign and waits for input, true teleports as soon as
    /// the player touches the trigger.
    /// </summary>
    public bool enterOnCollision;

    /// <summary>
    /// Always overwritten in Start with the UIManager's sign, so any value set in the Inspector is
    /// replaced.
    /// </summary>
    public GameObject WasserweltSchild;

    private void Start()
    {
        WasserweltSchild = FindObjectOfType<UIManager>().Wasserwelt_Schild;

        p = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Both input branches share the same guards: in range, no Pelipe_Controller anywhere in
        // the scene, and MakiFährtImSchiff false. Only the key differs, E on keyboard or the
        // ControllerInteract button.
        if (((inRange && Input.GetKeyDown(KeyCode.E) && !FindObjectOfType<Pelipe_Controller>() && !p.save.MakiFährtImSchiff) || (inRange && Input.GetButtonDown("ControllerInteract") && !FindObjectOfType<Pelipe_Controller>() && !p.save.MakiFährtImSchiff)))
        {
            // Starts the screen fade now; the scene load comes two seconds later through the
            // Invoke below.
            FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");

            #region Wasserwelt Teleports

            //Dungeon 1 (Schwarzspitzhafen) 
            if (SceneIndex == 1)
            {
                // This island is the only one that writes currentSavedRoom, and it uses room 24;
                // the other islands reset their own per-island room field to 0.
                p.save.currentSavedDungeon = 1;
                p.save.currentSavedRoom = 24;

                //Spawnpunkt Wasserwelt
                p.save.SavedPos_Wasserwelt[0] = 42.19f;
                p.save.SavedPos_Wasserwelt[1] = 0.04f;
                p.save.SavedPos_Wasserwelt[2] = 12.22f;

                //Spawnpunkt SBH
                p.save.SavedPos[0] = -101.8579f;
                p.save.SavedPos[1] = 70.17f;
                p.save.SavedPos[2] = 0;
            }

            //Dungeon 3 (Harbonia)
            if (SceneIndex == 3)
            {
                p.save.currentSavedDungeon = 3;
                p.save.currentSavedRoom_NPCInsel = 0;

                // Harbonia has two arrival points, chosen by this object's name. If the name
                // matches neither, only the dungeon and room fields are written and both spawn
                // arrays keep their old values. For example, an object named NPCIslandArriveRight
                // stores (51.04, -6.04, 0) as the NPC island spawn.
                if (gameObject.name == "NPCIslandArriveLeft")
                {
                    //Spawnpunkt Wasserwelt
                    p.save.SavedPos_Wasserwelt[0] = -247.44f;
                    p.save.SavedPos_Wasserwelt[1] = 0.225f;
                    p.save.SavedPos_Wasserwelt[2] = 232.81f;

                    //Spawnpunkt 
                    p.save.SavedPos_NPCInsel[0] = -46.14f;
                    p.save.SavedPos_NPCInsel[1] = -6.04f;
                    p.save.SavedPos_NPCInsel[2] = 0;
                }

                if (gameObject.name == "NPCIslandArriveRight")
                {
                    //Spawnpunkt Wasserwelt
                    p.save.SavedPos_Wasserwelt[0] = -106.12f;
                    p.save.SavedPos_Wasserwelt[1] = 0.225f;
                    p.save.SavedPos_Wasserwelt[2] = 296.82f;

                    //Spawnpunkt 
                    p.save.SavedPos_NPCInsel[0] = 51.04f;
                    p.save.SavedPos_NPCInsel[1] = -6.04f;
                    p.save.SavedPos_NPCInsel[2] = 0;
                }
            }

            //Dungeon 4 ( Plantania)
            if (SceneIndex == 4)
            {
                p.save.currentSavedDungeon = 4;
                p.save.currentSavedRoom_Plantania = 0;

                //Spawnpunkt Wasserwelt
                p.save.SavedPos_Wasserwelt[0] = -137.44f;
                p.save.SavedPos_Wasserwelt[1] = 0.04f;
                p.save.SavedPos_Wasserwelt[2] = 79.23f;

                //Spawnpunkt Plantania
                p.save.SavedPos_Plantania[0] = -51.68f;
                p.save.SavedPos_Plantania[1] = -3.58f;
                p.save.SavedPos_Plantania[2] = 0;
            }

            //Dungeon 5 (Vulcanio)
            if (SceneIndex == 5)
            {
                p.save.currentSavedDungeon = 5;
                p.save.currentSavedRoom_Vulcanio = 0;

                //Spawnpunkt Wasserwelt
                p.save.SavedPos_Wasserwelt[0] = -87.98f;
                p.save.SavedPos_Wasserwelt[1] = 0.04f;
                p.save.SavedPos_Wasserwelt[2] = 2.12f;

                //Spawnpunkt Vulcanio
                p.save.SavedPos_Vulcanio[0] = -4.28f;
                p.save.SavedPos_Vulcanio[1] = -4.89f;
                p.save.SavedPos_Vulcanio[2] = 0;
            }

            //Dungeon 6 (Piratenschiff)
            if (SceneIndex == 6)
            {
                p.save.currentSavedDungeon = 6;
                p.save.currentSavedRoom_Piratenschiff = 0;

                //Spawnpunkt Wasserwelt
                p.save.SavedPos_Wasserwelt[0] = 59.79f;
                p.save.SavedPos_Wasserwelt[1] = 0.04f;
                p.save.SavedPos_Wasserwelt[2] = 126;

                //Spawnpunkt Piratenschiff
                p.save.SavedPos_Piratenschiff[0] = -6.44f;
                p.save.SavedPos_Piratenschiff[1] = -2.37f;
                p.save.SavedPos_Piratenschiff[2] = 0;
            }

            //Dungeon 8 (Desertadventure)
            if (SceneIndex == 8)
            {
                p.save.currentSavedDungeon = 8;
                p.save.currentSavedRoom_OctosTempel = 0;

                //Spawnpunkt Wasserwelt
                p.save.SavedPos_Wasserwelt[0] = -34.75f;
                p.save.SavedPos_Wasserwelt[1] = 0.04f;
                p.save.SavedPos_Wasserwelt[2] = 148.45f;

                // Spawnpunkt Desertadventure
                p.save.SavedPos_OctosTempel[0] = 188.05f;
                p.save.SavedPos_OctosTempel[1] = 144.51f;
                p.save.SavedPos_OctosTempel[2] = 0;
            }

            #endregion

            // Runs after every branch above, so the save includes whatever dungeon, room and spawn
            // values were just written. If SceneIndex matches no branch, it saves unchanged
            // values.
            p.SaveWithOutPosition();

            // Gives the FadeOut trigger two seconds before EnterIsland loads the scene.
            // EnterIsland is found by its string name, so renaming it breaks this call.
            Invoke("EnterIsland", 2.0f);
        }

        // Checked every frame, so while the ship flag is set the sign is hidden and input stays
        // blocked, even if the player is still inside the trigger.
        if (p.save.MakiFährtImSchiff == true)
        {
            inRange = false;
            WasserweltSchild.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        #region Schild UI
        // Sign mode: ignores colliders that carry a Pelipe_Controller and ignores entry while the
        // ship flag is set.
        if (other.CompareTag("Player") && !other.GetComponent<Pelipe_Controller>() && canEnter == true && enterOnCollision == false && p.save.MakiFährtImSchiff == false)
        {
            inRange = true;

            // Cancels a closeSchildUI still pending from a recent exit. Otherwise re-entering
            // within 0.15 s would show the sign and then have it switched off.
            CancelInvoke("closeSchildUI");
            FindObjectOfType<UIManager>().Wasserwelt_Schild.SetActive(true);

            #region if deutsch
            // Sprache 1 selects the German name and 0, the default when the key is missing,
            // selects the English one. Any other value leaves the previous name text in place.
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                FindObjectOfType<UIManager>().InselName.text = InselName;
            }
            #endregion

            #region if englisch
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                FindObjectOfType<UIManager>().InselName.text = InselName_Englisch;
            }
            #endregion

            TextMeshProUGUI a = FindObjectOfType<UIManager>().InselProzent;
            // The integer overload of Random.Range excludes its upper bound, so this shows 0 to
            // 100. A new value is drawn on every entry and none is read from the save.
            a.text = Random.Range(0, 101).ToString() + "%";

            // Resets every coin icon to black first, so icons whitened for a previously visited
            // island don't carry over.
            foreach (Image f in FindObjectOfType<UIManager>().MakiCoinsInselUI)//sets the items to (schwarzer standart color)
            {
                f.color = Color.black;
            }

            #region  items weiß färben

            // Each of the four save flags for the island whitens the icon at the same index, for
            // example MakiCoin3 true whitens MakiCoinsInselUI[2]. For scene indices with no branch
            // here, such as 6 and 8, every icon stays black.
            if (SceneIndex == 1) //Schwarzspitzhafen
            {
                if (p.save.MakiCoin1 == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[0].color = Color.white;
                }
                if (p.save.MakiCoin2 == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[1].color = Color.white;
                }
                if (p.save.MakiCoin3 == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[2].color = Color.white;
                }
                if (p.save.MakiCoin4 == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[3].color = Color.white;
                }
            }

            if (SceneIndex == 3)//Harbonia
            {
                if (p.save.MakiCoin1_Harbonia == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[0].color = Color.white;
                }
                if (p.save.MakiCoin2_Harbonia == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[1].color = Color.white;
                }
                if (p.save.MakiCoin3_Harbonia == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[2].color = Color.white;
                }
                if (p.save.MakiCoin4_Harbonia == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[3].color = Color.white;
                }
            }

            if (SceneIndex == 4)//Plantania
            {
                if (p.save.MakiCoin1_Plantania == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[0].color = Color.white;
                }
                if (p.save.MakiCoin2_Plantania == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[1].color = Color.white;
                }
                if (p.save.MakiCoin3_Plantania == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[2].color = Color.white;
                }
                if (p.save.MakiCoin4_Plantania == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[3].color = Color.white;
                }
            }

            if (SceneIndex == 5)//Vulkan
            {
                if (p.save.MakiCoin1_Vulkan == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[0].color = Color.white;
                }
                if (p.save.MakiCoin2_Vulkan == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[1].color = Color.white;
                }
                if (p.save.MakiCoin3_Vulkan == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[2].color = Color.white;
                }
                if (p.save.MakiCoin4_Vulkan == true)
                {
                    FindObjectOfType<UIManager>().MakiCoinsInselUI[3].color = Color.white;
                }
            }
            #endregion items weiß färben
        }
        #endregion Schild UI
        else
    if (other.CompareTag("Player") && !other.GetComponent<Pelipe_Controller>() && canEnter == true && enterOnCollision == true && p.save.MakiFährtImSchiff == false)
        {
            #region Savepos für direktteleport
            // The direct teleport for SceneIndex 5 writes Vulcanio's points, as the sign does.
            if (SceneIndex == 5)
            {
                // In contact mode only SceneIndex 5 gets the fade and the save fields.
                FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");
                p.save.currentSavedDungeon = 5;
                p.save.currentSavedRoom_Vulcanio = 0;

                //Spawnpunkt Wasserwelt
                p.save.SavedPos_Wasserwelt[0] = -87.98f;
                p.save.SavedPos_Wasserwelt[1] = 0.04f;
                p.save.SavedPos_Wasserwelt[2] = 2.12f;

                //Spawnpunkt Vulcanio
                p.save.SavedPos_Vulcanio[0] = -4.28f;
                p.save.SavedPos_Vulcanio[1] = -4.89f;
                p.save.SavedPos_Vulcanio[2] = 0;
            }
            #endregion


            // For any other SceneIndex in contact mode, no fade is triggered and no fields are
            // written; only this save and the delayed load run.
            p.SaveWithOutPosition();

            Invoke("EnterIsland", 2.0f);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            inRange = false;

            // Fires for any collider tagged Player and does not check canEnter or the mode, so the
            // sign fade-out runs even in contact mode.
            FindObjectOfType<UIManager>().Wasserwelt_Schild.GetComponent<Animator>().SetTrigger("FadeOut");

            // Keeps the sign active for 0.15 s so the fade animation can play before closeSchildUI
            // hides it; OnTriggerEnter cancels this if the player returns first.
            Invoke("closeSchildUI", 0.15f);
        }
    }

    public void closeSchildUI()
    {
        // Reached only through Invoke by its string name, so renaming it silently stops the sign
        // from closing.
        FindObjectOfType<UIManager>().Wasserwelt_Schild.SetActive(false);
    }

    public void EnterIsland()
    {
        // Loads by build index, so SceneIndex must match the scene's position in the build
        // settings.
        SceneManager.LoadScene(SceneIndex);
    }
}
