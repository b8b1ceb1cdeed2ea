/*
 * Moves the player between rooms behind a transition overlay and records the room they enter in
 * the player's save. SetPlayerPos shows the overlay and schedules configPlayer for half a second
 * later. configPlayer teleports the player, stores newRoom's index under the fields of the current
 * scene, resets motion and dashing, saves and resets the joystick. deactivateTrans hides the
 * overlay and gives control back after one second. Callers must set newRoom before calling
 * SetPlayerPos, because configPlayer reads it only when it runs.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RaumManager : MonoBehaviour
{
    GameObject Player;
    public GameObject SceneTrans;
    Transform positions;
    public GameObject newRoom;
    public RaumArray raumArray;
    public NPC_Temu temuManager;

    public FixedJoystick moveJoystick;

    public void SetPlayerPos(Transform pos)
    {
        Player = GameObject.FindWithTag("Player");
        positions = pos;
        SceneTrans.SetActive(true);
        Invoke("deactivateTrans", 1);
        Invoke("configPlayer", 0.5f);

    }

    public void configPlayer()
    {
        // Assigning a Vector2 sets z to 0, whatever z the target transform had.
        Player.transform.position = new Vector2(positions.position.x, positions.position.y);

        if(SceneManager.GetActiveScene().buildIndex == 1) // Nekrosi Insel
        {
            // The room's index is its position in raumArray.Rooms, and a room missing from the
            // array gives -1. The Contains check keeps each index in the discovered list only
            // once. Only scenes 1, 4 and 5 keep discovered lists; scenes 3 and 8 record just the
            // current room.
            if (Player.GetComponent<Player>().save.RäumeAufgedeckt_Nekrosi.Contains(Array.IndexOf(raumArray.Rooms, newRoom)) == false) // Overwrite Save File
            {
                Player.GetComponent<Player>().save.RäumeAufgedeckt_Nekrosi.Add(Array.IndexOf(raumArray.Rooms, newRoom));
            }
            Player.GetComponent<Player>().save.currentSavedRoom = Array.IndexOf(raumArray.Rooms, newRoom);
        }

        if (SceneManager.GetActiveScene().buildIndex == 3) // NPC Insel
        {
            Player.GetComponent<Player>().save.currentSavedRoom_NPCInsel = Array.IndexOf(raumArray.Rooms, newRoom);
        }

        if (SceneManager.GetActiveScene().buildIndex == 4) // Plantania
        {
            if (Player.GetComponent<Player>().save.RäumeAufgedeckt_Plantania.Contains(Array.IndexOf(raumArray.Rooms, newRoom)) == false) // Overwrite Save File
            {
                Player.GetComponent<Player>().save.RäumeAufgedeckt_Plantania.Add(Array.IndexOf(raumArray.Rooms, newRoom));
            }
            Player.GetComponent<Player>().save.currentSavedRoom_Plantania = Array.IndexOf(raumArray.Rooms, newRoom);
        }

        if (SceneManager.GetActiveScene().buildIndex == 5) // Vulcanio
        {
            if (Player.GetComponent<Player>().save.RäumeAufgedeckt_Vulcanio.Contains(Array.IndexOf(raumArray.Rooms, newRoom)) == false) // Overwrite Save File
            {
                Player.GetComponent<Player>().save.RäumeAufgedeckt_Vulcanio.Add(Array.IndexOf(raumArray.Rooms, newRoom));
            }
            Player.GetComponent<Player>().save.currentSavedRoom_Vulcanio = Array.IndexOf(raumArray.Rooms, newRoom);
        }

        if (SceneManager.GetActiveScene().buildIndex == 8) // Octo
        {
            Player.GetComponent<Player>().save.currentSavedRoom_OctosTempel = Array.IndexOf(raumArray.Rooms, newRoom);
        }

        // Motion is cleared while the overlay still covers the screen, and canMove stays false
        // until deactivateTrans runs.
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Movement>().direction = 0;
        // enableDash runs after the full dash cooldown, and dashTime is reset, so no dash carries
        // over into the new room.
        Player.GetComponent<Movement>().Invoke("enableDash", Player.GetComponent<Movement>().dashCooldown);
        Player.GetComponent<Movement>().dashTime = Player.GetComponent<Movement>().startDashTime;
        if (temuManager != null)
        {
            temuManager.AktualisiereTemusStandort();
        }

        // The save happens after the room index is written, so the file holds the new room.
        PlayerSave();

        moveJoystick.ResetJoystick();
    }

    public void PlayerSave()
    {
        Player.GetComponent<Player>().Save();
    }

    public void deactivateTrans()
    {
        SceneTrans.SetActive(false);
        Player.GetComponent<Player>().canMove = true;
        Player.GetComponent<Movement>().canAttack = true;
    }

}
