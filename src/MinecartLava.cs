/*
 * Lava trigger: a player touching it dies through Player.Death, and a minecart entering it falls
 * in unless cartCanRideThrough is set.
 */
using UnityEngine; 
 
public class MinecartLava : MonoBehaviour 
{ 
    public GameObject Player; 
    public bool cartCanRideThrough; 
    void Start() 
    { 
        Player = GameObject.FindWithTag("Player");
    
    }

 

    private void OnTriggerEnter2D(Collider2D collision) 
    { 
        if (collision.gameObject.CompareTag("Player")) 
        { 
            Respawn(); 
        } 
         
        if(collision.gameObject.GetComponent<ShieldController>() && cartCanRideThrough == false) 
        {

            collision.gameObject.GetComponent<ShieldController>().FallInLava(); 
        }
    }
    public void Respawn()
    {
        // The coroutine is started on the Player component, so it belongs to the player rather
        // than to this lava object.
        Player.GetComponent<Player>().StartCoroutine(Player.GetComponent<Player>().Death());
    }
}
