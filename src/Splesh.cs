/*
 * Creates a short-lived slash object that removes itself after 0.2 seconds. While alive, it spawns
 * a hit effect on each trigger it touches: an enemy effect for tag Enemy and a generic effect
 * otherwise.
 */
using UnityEngine;

public class Splesh : MonoBehaviour
{
    public GameObject hitEnemyEffect;
    public GameObject hitEffect;

    private void Start()
    {
        Invoke("DestroySplesh", 0.2f);
    }

    private void DestroySplesh()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Other slashes, the Player and bullets produce no effect.
        if (collision.gameObject.tag != "Splash" && collision.gameObject.tag != "Player" && collision.gameObject.tag != "bullet")
        {
            if (collision.gameObject.tag == "Enemy")
            {
                GameObject effect = Instantiate(hitEnemyEffect, transform.position, Quaternion.identity);
                Destroy(effect, 0.2f);
            }

            if (collision.gameObject.tag != "Enemy")
            {
                GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
                Destroy(effect, 0.2f);
            }
        }
    }
}
