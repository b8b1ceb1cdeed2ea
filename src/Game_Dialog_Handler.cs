/*
 * Switches the scene between two world states, chosen by whether both Octo2DBesiegt and
 * OctoFinalBesiegt are set in the player's save. It toggles the statue, the two dialog script
 * sets, the henchmen objects and the two sets of 2D sky objects, and in the scene with build index
 * 2 it also swaps RenderSettings.skybox. The two branches mirror each other, so every listed
 * object ends up in a defined state whichever branch runs. CheckForGameState has no Unity
 * lifecycle hook and reads p.save, so it has to be called after the player's save data exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game_Dialog_Handler : MonoBehaviour
{
    public GameObject TemuStatue;
    public MonoBehaviour[] DialogScriptsVorOctosTod;
    public MonoBehaviour[] DialogScriptsNachOctosTod;
    public GameObject[] OctosSchergen;
    public Material SkyboxVorOctosTod;
    public Material SkyboxNachOctosTod;
    public GameObject[] SkyboxesVorOctosTod2D;
    public GameObject[] SkyboxesNachOctosTod2D;
    /// <summary>
    /// Looked up again on every CheckForGameState call. FindObjectOfType returns null when no
    /// Player exists, and the save access on the next line would then throw.
    /// </summary>
    Player p;
    public void CheckForGameState()
    {
        p = FindObjectOfType<Player>();
        // Both flags must be true. With only one of them set, the else branch restores the earlier
        // world state.
        if (p.save.Octo2DBesiegt && p.save.OctoFinalBesiegt)
        {
            // TemuStatue is the only reference checked for null; a null element in any of the
            // arrays throws inside its loop.
            if(TemuStatue != null)
            {
                TemuStatue.SetActive(true);
            }
            foreach (MonoBehaviour painting in DialogScriptsNachOctosTod)
            {
                painting.enabled = true;
            }
            foreach (MonoBehaviour painting in DialogScriptsVorOctosTod)
            {
                painting.enabled = false;
            }
            foreach(GameObject octosSchergen in OctosSchergen)
            {
                octosSchergen.SetActive(false);
            }
            foreach(GameObject vfx in SkyboxesVorOctosTod2D)
            {
                vfx.SetActive(false);
            }
            foreach (GameObject vfx in SkyboxesNachOctosTod2D)
            {
                vfx.SetActive(true);
            }
            // Only the scene with build index 2 gets its skybox material replaced; other scenes
            // keep their current skybox.
            if(SceneManager.GetActiveScene().buildIndex == 2)
            {
                RenderSettings.skybox = SkyboxNachOctosTod;
            }
        }
        else
        {
            if(TemuStatue != null)
            {
                TemuStatue.SetActive(false);
            }
            foreach (MonoBehaviour painting in DialogScriptsNachOctosTod)
            {
                painting.enabled = false;
            }
            foreach (MonoBehaviour painting in DialogScriptsVorOctosTod)
            {
                painting.enabled = true;
            }
            foreach (GameObject octosSchergen in OctosSchergen)
            {
                octosSchergen.SetActive(true);
            }
            foreach (GameObject vfx in SkyboxesVorOctosTod2D)
            {
                vfx.SetActive(true);
            }
            foreach (GameObject vfx in SkyboxesNachOctosTod2D)
            {
                vfx.SetActive(false);
            }
            if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                RenderSettings.skybox = SkyboxVorOctosTod;
            }
        }
    }
}
