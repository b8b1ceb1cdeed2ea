/*
 * Marks a ball object with a kind: the black eight or any other.
 */
using UnityEngine;

public class BilliardKugel : MonoBehaviour
{
    public Ballart art;
    public enum Ballart {SchwarzeAcht, Sonstige};
}
