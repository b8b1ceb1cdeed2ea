/*
 * Handles the pirate ship in the water world. A "Player"-tagged object entering its trigger shows
 * a sign with the ship name in the chosen language. The interact button then either boards the
 * ship, if p.save.MakiBesitzteSchiff is set, or saves return positions and loads scene SceneIndex
 * after a fade. While p.save.MakiFährtImSchiff is set, Tab or the controller attack button leaves
 * the ship. Boarding hands control from p.MakiShark to schiffController, and leaving hands it
 * back. Positions are stored in p.save along the way.
 */
using PathCreation.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PiratenschiffManager : MonoBehaviour
{
    public PathFollower follow;
    public Player p;
    public Controller_Piratenschiff schiffController;
    public int SceneIndex;
    public bool inRange;
    public BoxCollider coll;
    public ParticleSystem FluchVFX;
    public GameObject KameraObj;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // While the ship is not owned, its path follower pauses as long as the player is in
            // range and resumes on exit.
            if (p.save.MakiBesitzteSchiff == false)
            {
                follow.enabled = false;
            }
            inRange = true;
            // Stops a pending close from a recent exit, which would otherwise hide the sign that
            // was just reopened.
            CancelInvoke("closeSchildUI");
            FindObjectOfType<UIManager>().Wasserwelt_Schild.SetActive(true);
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                FindObjectOfType<UIManager>().InselName.text = "Altes Piratenschiff";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                FindObjectOfType<UIManager>().InselName.text = "Old Pirate ship";
            }
            // Sets "100%" only when PiratenFluchQuest is at least 2; otherwise the progress text
            // keeps its previous value.
            if (p.save.PiratenFluchQuest >= 2)
            {
                FindObjectOfType<UIManager>().InselProzent.text = "100%";
            }
            
            foreach (Image img in FindObjectOfType<UIManager>().MakiCoinsInselUI)
            {
                img.color = Color.black;
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (p.save.MakiBesitzteSchiff == false)
            {
                follow.enabled = true;
            }
            inRange = false;
            FindObjectOfType<UIManager>().Wasserwelt_Schild.GetComponent<Animator>().SetTrigger("FadeOut");
            // Gives the fade-out 0.15 s to play before the sign object is deactivated.
            Invoke("closeSchildUI", 0.15f);
        }
    }

    private void Update()
    {
        if ((inRange && Input.GetKeyDown(KeyCode.E) && p.canMove) || (inRange && Input.GetButtonDown("ControllerInteract") && p.canMove))
        {
            // Cleared first so a single press acts only once.
            inRange = false;
            if (p.save.MakiBesitzteSchiff)
            {
                EnterAndUseShip();
            }
            else
            {
                FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");
                // Before loading, records dungeon 6, a fixed entry position for the ship scene,
                // and the current positions of MakiShark and Piratenschiff, then calls Save.
                p.save.currentSavedDungeon = 6;
                p.save.SavedPos_Piratenschiff[0] = -6.44f;
                p.save.SavedPos_Piratenschiff[1] = -2.37f;
                p.save.SavedPos_Piratenschiff[2] = 0f;

                p.save.SavedPos_Wasserwelt[0] = p.MakiShark.transform.position.x;
                p.save.SavedPos_Wasserwelt[1] = p.MakiShark.transform.position.y;
                p.save.SavedPos_Wasserwelt[2] = p.MakiShark.transform.position.z;
                p.save.SavedPos_VomPiratenschiff[0] = p.Piratenschiff.transform.position.x;
                p.save.SavedPos_VomPiratenschiff[1] = p.Piratenschiff.transform.position.y;
                p.save.SavedPos_VomPiratenschiff[2] = p.Piratenschiff.transform.position.z;
                p.Save();
                Invoke("EnterIsland", 2f);
            }
            
        }
        // Checked every frame, independent of inRange, so the ship can be left anywhere while
        // sailing.
        if((p.save.MakiFährtImSchiff && Input.GetKeyDown(KeyCode.Tab) && p.canMove) || (p.save.MakiFährtImSchiff && Input.GetButtonDown("ControllerAttack") && p.canMove))
        {
            ExitShip();
        }
    }
    public void EnterAndUseShip()
    {
        FindObjectOfType<SoundManager>().SwapToPirateAmbience();
        FindObjectOfType<UIManager>().SchiffText.gameObject.SetActive(true);
        // While aboard, this object carries the "Player" tag; ExitShip sets it back to "Untagged".
        transform.gameObject.tag = "Player";
        p.save.MakiFährtImSchiff = true;

        // Positions are stored here without calling Save; ExitShip calls Save.
        p.save.SavedPos_Wasserwelt[0] = p.MakiShark.transform.position.x;
        p.save.SavedPos_Wasserwelt[1] = p.MakiShark.transform.position.y;
        p.save.SavedPos_Wasserwelt[2] = p.MakiShark.transform.position.z;
        p.save.SavedPos_VomPiratenschiff[0] = p.Piratenschiff.transform.position.x;
        p.save.SavedPos_VomPiratenschiff[1] = p.Piratenschiff.transform.position.y;
        p.save.SavedPos_VomPiratenschiff[2] = p.Piratenschiff.transform.position.z;

        // Enables the ship's collider, physics, camera and controller, and hides MakiShark.
        coll.enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
        KameraObj.SetActive(true);
        p.MakiShark.SetActive(false);
        follow.enabled = false;
        schiffController.enabled = true;
        FindObjectOfType<UIManager>().Wasserwelt_Schild.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("closeSchildUI", 0.15f);
    }
    public void ExitShip()
    {
        FindObjectOfType<SoundManager>().SwapToDefaultAudio();
        FindObjectOfType<UIManager>().SchiffText.gameObject.SetActive(false);
        transform.gameObject.tag = "Untagged";
        schiffController.enabled = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().isKinematic = true;

        p.save.SavedPos_VomPiratenschiff[0] = p.Piratenschiff.transform.position.x;
        p.save.SavedPos_VomPiratenschiff[1] = p.Piratenschiff.transform.position.y;
        p.save.SavedPos_VomPiratenschiff[2] = p.Piratenschiff.transform.position.z;
        p.save.MakiFährtImSchiff = false;
        p.MakiShark.SetActive(true);
        KameraObj.SetActive(false);
        // Places MakiShark 8 units along +x from the ship while keeping its own height, then saves
        // that position.
        p.MakiShark.transform.position = new Vector3(p.Piratenschiff.transform.position.x + 8 ,p.MakiShark.transform.position.y, p.Piratenschiff.transform.position.z);
        p.save.SavedPos_Wasserwelt[0] = p.MakiShark.transform.position.x;
        p.save.SavedPos_Wasserwelt[1] = p.MakiShark.transform.position.y;
        p.save.SavedPos_Wasserwelt[2] = p.MakiShark.transform.position.z;
        p.Save();
}
    public void EnterIsland()
    {
        // Loads the scene at build index SceneIndex.
        SceneManager.LoadScene(SceneIndex);
    }
    public void closeSchildUI()
    {
        FindObjectOfType<UIManager>().Wasserwelt_Schild.SetActive(false);
    }
}
