/*
 * Tags a particle with one of three colour values: red, blue or green.
 */
using UnityEngine;

public class LiquidParticle : MonoBehaviour
{
    public color c;
    public enum color
    {
        red,
        blue,
        green,

    }

}
