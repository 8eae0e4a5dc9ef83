/*
 * Removes a projectile after destroyAmmo seconds, or when its trigger touches a collider whose tag
 * is not ignored, spawning a player or generic hit effect that lasts 0.2 seconds.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float destroyAmmo = 5f;

    public GameObject hitEffect;
    public GameObject hitPlayerEffect;

    void Start()
    {
        Invoke("DestroyAmmo", destroyAmmo);
    }

    private void DestroyAmmo()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Colliders tagged Enemy, Trap, EnemyBullet, Triger, Heart, BoxBullet or Triger1 are
        // passed through, and the inner check also lets bullet pass, so the Player and all other
        // tags end the projectile.
        if (collision.gameObject.tag != "Enemy" && collision.gameObject.tag != "Trap" && collision.gameObject.tag != "EnemyBullet" && collision.gameObject.tag != "Triger" && collision.gameObject.tag != "Heart" && collision.gameObject.tag != "BoxBullet" && collision.gameObject.tag != "Triger1")
        {
            if (collision.gameObject.tag == "Player")
            {
                GameObject effect = Instantiate(hitPlayerEffect, transform.position, Quaternion.identity);
                Destroy(effect, 0.2f);
                DestroyProjectile();
            }
            if (collision.gameObject && collision.gameObject.tag != "Player" && collision.gameObject.tag != "bullet")
            {
                GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
                Destroy(effect, 0.2f);
                DestroyProjectile();
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {

    }

    private void DestroyProjectile()
    {
        Destroy(gameObject);
    }
}
