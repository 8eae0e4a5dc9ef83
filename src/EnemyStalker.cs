/*
 * Runs a ranged enemy that keeps a band of distance from the player and fires projectiles on a
 * timer while agr is set. Movement and shooting are independent: each frame Update picks a
 * movement, either a detour around a touched object or an approach, halt or retreat chosen by
 * distance, and separately counts down TimeBtwShoots. OnCollisionEnter2D stores the rounded side
 * of an object tagged object, and OnCollisionExit2D ends the detour.
 */
using System;
using UnityEngine;
using YG;

public class EnemyStalker : ClassEnemy
{
    private bool walking = true;
    public Transform ShootPos;
    public float stoppongDistance;
    public float retreatDistance;

    public float projectailForce;
    private float TimeBtwShoots;
    public float startTimeBtwShoots;

    public GameObject projectile;

    private bool CheckObject = false;
    Vector2 directionCheckObject;
    Vector2 directionCheckPlaceObject;

    public override void Start()
    {
        base.Start();
        Beginning();
        // The timer is loaded before the difficulty check, so when DificalYA is 1 the first shot
        // still waits the inspector value and only later shots use 1.5 seconds; the projectile
        // force is also lowered by 7.
        TimeBtwShoots = startTimeBtwShoots;
        if (YandexGame.savesData.DificalYA == 1)
        {
            projectailForce -= 7;
            startTimeBtwShoots = 1.5f;
        }
    }


    void Update()
    {
        Live();

        if (agr)
        {
            anim.SetBool("Walk", walking);
            if (CheckObject)
            {
                // Axis-aligned sides send the enemy straight at the player, while the diagonals
                // (-1,1) and (1,-1) keep only one mirrored player coordinate as the target.
                if ((directionCheckPlaceObject.x == -1 || directionCheckPlaceObject.x == 1) && directionCheckPlaceObject.y == 0)
                {
                    directionCheckPlaceObject.x = player.position.x;
                    directionCheckPlaceObject.y = player.position.y;
                }
                if ((directionCheckPlaceObject.y == -1 || directionCheckPlaceObject.y == 1) && directionCheckPlaceObject.x == 0)
                {
                    directionCheckPlaceObject.x = player.position.x;
                    directionCheckPlaceObject.y = player.position.y;
                }
                if (directionCheckPlaceObject.y == 1 && directionCheckPlaceObject.x == -1)
                {
                    directionCheckPlaceObject.x = -player.position.x;
                    directionCheckPlaceObject.y = 0;
                }
                if (directionCheckPlaceObject.y == -1 && directionCheckPlaceObject.x == 1)
                {
                    directionCheckPlaceObject.x = 0;
                    directionCheckPlaceObject.y = -player.position.y;
                }
                directionCheckObject.x = directionCheckPlaceObject.x;
                directionCheckObject.y = directionCheckPlaceObject.y;
                transform.position = Vector2.MoveTowards(transform.position, directionCheckObject, speed * Time.deltaTime);
            }
            else
            {
                // There are three bands. Beyond stoppongDistance the enemy approaches, between the
                // two distances it stands with walking off, and inside retreatDistance it backs
                // away with a negative step without changing walking. A distance exactly equal to
                // either limit matches no band, so the enemy holds still that frame.
                if (Vector2.Distance(transform.position, player.position) > stoppongDistance)
                {
                    walking = true;
                    transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
                }
                else if (Vector2.Distance(transform.position, player.position) < stoppongDistance && Vector2.Distance(transform.position, player.position) > retreatDistance)
                {
                    transform.position = transform.position;
                    walking = false;
                }
                else if (Vector2.Distance(transform.position, player.position) < retreatDistance)
                {
                    transform.position = Vector2.MoveTowards(transform.position, player.position, -speed * Time.deltaTime);
                }
            }

            // Shots fire in every movement band, including while the enemy retreats or detours.
            if (TimeBtwShoots <= 0)
            {
                Shoot();
                TimeBtwShoots = startTimeBtwShoots;
            }
            else
            {
                TimeBtwShoots -= Time.deltaTime;
            }
        }
    }
    private void Shoot()
    {
        playerAudio.PlayOneShot("enemyShoot");
        // The projectile spawns with ShootPos's rotation and gets a single impulse along
        // ShootPos.up, so ShootPos's orientation sets the aim.
        GameObject bulletIns = Instantiate(projectile, ShootPos.position, ShootPos.rotation);
        bulletIns.GetComponent<Rigidbody2D>().AddForce(ShootPos.up * projectailForce, ForceMode2D.Impulse);
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
        if (collision.gameObject.tag == "object")
        {
            // Rounded offset from the object, with ±2 reduced to ±1; for example, an offset of
            // (-0.3, -1.8) rounds to (0, -2) and then becomes (0, -1).
            directionCheckPlaceObject.x = Convert.ToSingle(Math.Round(transform.position.x - collision.gameObject.transform.position.x));
            directionCheckPlaceObject.y = Convert.ToSingle(Math.Round(transform.position.y - collision.gameObject.transform.position.y));
            if (directionCheckPlaceObject.y == -2)
            {
                directionCheckPlaceObject.y = -1;
            }
            else if (directionCheckPlaceObject.y == 2)
            {
                directionCheckPlaceObject.y = 1;
            }
            if (directionCheckPlaceObject.x == -2)
            {
                directionCheckPlaceObject.x = -1;
            }
            else if (directionCheckPlaceObject.x == 2)
            {
                directionCheckPlaceObject.x = 1;
            }
            CheckObject = true;
        }
    }
    public void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "object")
        {
            CheckObject = false;
        }
    }
}
