/*
 * Drives a bullet from the moment it spawns: it lives for destroyAmmo seconds, dies on enemies and
 * most other colliders, and may bounce once off objects tagged wals or Door. The check flag set in
 * Start allows that single ricochet, and cheakRek records that a wall or door was touched, so a
 * bounced bullet that later hits the Player is removed instead of passing through.
 */
using Plugins.Audio.Core;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public LayerMask mask;
    private Rigidbody2D rb;
    public float destroyAmmo = 5f;
    public float speed = 100f;
    public float bulletForce = 50f;
    public int rotateUp = 10;
    public int rotateDown = 10;
    public bool check = false;

    public GameObject hitEnemyEffect;
    public GameObject hitEffect;

    public bool cheakRek;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        check = true;
        // Scheduled self-destruct; with the default of 5, a bullet that never hits anything
        // disappears after five seconds.
        Invoke("DestroyAmmo", destroyAmmo);
    }

    private void DestroyAmmo()
    {
        Destroy(gameObject);
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag != "Player")
        {
            if (collision.gameObject.tag == "Enemy")
            {
                GameObject effect = Instantiate(hitEnemyEffect, transform.position, Quaternion.identity);
                Destroy(effect, 0.2f);
                Destroy(gameObject);
            }

            // The first wall or door hit reflects the bullet and raises speed by half, so 100
            // becomes 150; a second such hit spawns the effect and destroys it.
            if(collision.gameObject.tag == "wals" || collision.gameObject.tag == "Door")
            {
                cheakRek = true;
                if (check == true)
                {
                    GameObject.FindWithTag("Player").GetComponent<SourceAudio>().PlayOneShot("recoshet");
                    Debug.DrawRay(collision.transform.position, collision.GetContact(0).normal * 1, Color.white, 1);
                    speed *= 1.5f;
                    rb.velocity = Vector2.Reflect(-collision.relativeVelocity.normalized, collision.contacts[0].normal) * speed;
                    check = false;
                }
                else if(check == false)
                {
                    GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
                    Destroy(effect, 0.2f);
                    Destroy(gameObject);
                }
            }
            // Tag bullet falls through every branch, so bullets that collide with each other
            // survive.
            if (collision.gameObject.tag != "Enemy" && collision.gameObject.tag != "wals" && collision.gameObject.tag != "bullet" && collision.gameObject.tag != "Door")
            {
                GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
                Destroy(effect, 0.2f);
                Destroy(gameObject);
            }
        }
        if(collision.gameObject.tag == "Player" && cheakRek == true)
        {
            Destroy(gameObject);
        }
    }
}
