/*
 * Sets playerInSight while an object tagged Player is inside this trigger and clears it when that
 * object leaves.
 */
using UnityEngine;

public class BogenSchützePlayerDetection : MonoBehaviour
{
    public bool playerInSight;
   private void OnTriggerEnter2D(Collider2D collision) {
       if(collision.CompareTag("Player")){
           playerInSight = true;
       }
   }
   private void OnTriggerExit2D(Collider2D collision) {
       if(collision.CompareTag("Player")){
           playerInSight = false;
       }
   }
}
