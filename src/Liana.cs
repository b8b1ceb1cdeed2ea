/*
 * Stores which LianaTyp this object is: Kette (0) or Liane (1).
 */
using UnityEngine;

public class Liana : MonoBehaviour
{
   
    public LianaTyp liana;
  
    public enum LianaTyp
        {
        Kette = 0,
        Liane = 1
        }
   
}
