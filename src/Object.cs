/*
 * Breakable object. A collision from an object tagged "bullet" takes 2 lives, and TakeDamage takes
 * any amount. Both play a sound through the player's SourceAudio. Update destroys it once lives
 * reach 0 or below and may spawn a random Bufs prefab in its place.
 */
using Plugins.Audio.Core;
using UnityEngine;

public class Object : MonoBehaviour
{
    public GameObject[] Bufs;
    public int dropChance = 20;
    public int Lives = 5;
    
    private SourceAudio playerAudio;

    private void Start() {
        // Needs an object tagged "Player" carrying SourceAudio.
        playerAudio = GameObject.FindWithTag("Player").GetComponent<SourceAudio>();
    }
    void OnCollisionEnter2D(Collision2D collision){
        if(collision.gameObject.tag == "bullet"){
            playerAudio.PlayOneShot("breakBox");
            Lives -= 2;
        }
        
    }
    public void TakeDamage(int damage)
    {
        playerAudio.PlayOneShot("breakBox");
        Lives -= damage;
        
    }
    public void Update(){
        if(Lives <= 0){
            Destroy(gameObject);
            {if (Random.Range(1, 100) < dropChance ) {
            Instantiate(Bufs[Random.Range(0, Bufs.Length)], transform.position, transform.rotation);
                    }  
            
            }
        }
        
    }
}
