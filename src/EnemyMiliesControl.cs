/*
 * Moves a melee enemy toward the player in timer-gated steps, backs it away for about a second
 * after it touches the player, and steers it around objects tagged object. OnCollisionEnter2D
 * records the rounded side of the blocking object and sets CheckObject, Update turns that side
 * into a detour target, and OnCollisionExit2D clears the flag. agr, player and speed are inherited
 * from ClassEnemy.
 */
using System;
using UnityEngine;
using YG;

public class EnemyMiliesControl : ClassEnemy
{
    public float startTimeBtwRun = 1.0f;
    private float TimeBtwRun;
    private bool retreating = false;
    private bool CheckObject = false;
    Vector2 directionCheckObject;
    Vector2 directionCheckPlaceObject;

    public override void Start()
    {
        base.Start();
        Beginning();
    }
    void Update()
    {
        Live();

        // TimeBtwRun starts at 0, so the first aggressive frame moves at once and loads
        // startTimeBtwRun (1 by default). startTimeBtwRun is then zeroed, so after that single
        // one-second pause the enemy moves every frame.
        if (TimeBtwRun <= 0 && agr)
        {
            if (CheckObject)
            {
                // Axis-aligned sides such as (1,0) or (0,-1) aim straight at the player. After
                // that the vector holds world coordinates, so on later frames player coordinates
                // are compared against these ±1 patterns.
                if((directionCheckPlaceObject.x == -1 || directionCheckPlaceObject.x == 1) && directionCheckPlaceObject.y == 0)
                {
                    directionCheckPlaceObject.x = player.position.x;
                    directionCheckPlaceObject.y = player.position.y;
                }
                if ((directionCheckPlaceObject.y == -1 || directionCheckPlaceObject.y == 1) && directionCheckPlaceObject.x == 0)
                {
                    directionCheckPlaceObject.x = player.position.x;
                    directionCheckPlaceObject.y = player.position.y;
                }
                // The diagonal sides (-1,1) and (1,-1) pick a target on one axis only, mirroring
                // one player coordinate; other rounded values are used unchanged as a target
                // point.
                if (directionCheckPlaceObject.y == 1 && directionCheckPlaceObject.x == -1)
                {
                    directionCheckPlaceObject.x = -player.position.x;
                    directionCheckPlaceObject.y = 0;
                }
                if(directionCheckPlaceObject.y == -1 && directionCheckPlaceObject.x == 1)
                {
                    directionCheckPlaceObject.x = 0;
                    directionCheckPlaceObject.y = -player.position.y;
                }
                directionCheckObject.x = directionCheckPlaceObject.x;
                directionCheckObject.y = directionCheckPlaceObject.y;
                transform.position = Vector2.MoveTowards(transform.position, directionCheckObject, speed * Time.deltaTime);
            }
            else if (!retreating)
            {
                transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
            }
            else { 
                // A negative step of 1.5 times speed makes MoveTowards move away from the player;
                // retreatTime counts down from 1 second and then ends the retreat.
                transform.position = Vector2.MoveTowards(transform.position, player.position, -(speed + speed/2) * Time.deltaTime);
                if (retreatTime <= 0)
                {
                    retreating = false;
                    retreatTime = 1f;
                }
                else
                {
                    retreatTime -= Time.deltaTime;
                }
            }
            TimeBtwRun = startTimeBtwRun;
            startTimeBtwRun = 0;
        }
        else
        {
            TimeBtwRun -= Time.deltaTime;
        }
    }
    float retreatTime = 1f;
    public override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
        if (collision.gameObject.tag == "Player")
        {
            retreating = true;
        }
        if (collision.gameObject.tag == "object")
        {
            // Example: an enemy at (3.4, 5.1) and an object at (1.2, 5.0) give a rounded
            // difference of (2, 0), which the clamps below turn into (1, 0). Only ±2 is clamped;
            // larger offsets stay as they are.
            directionCheckPlaceObject.x = Convert.ToSingle(Math.Round(transform.position.x - collision.gameObject.transform.position.x));
            directionCheckPlaceObject.y = Convert.ToSingle(Math.Round(transform.position.y - collision.gameObject.transform.position.y));
            if (directionCheckPlaceObject.y == -2)
            {
                directionCheckPlaceObject.y = -1;
            }
            else if(directionCheckPlaceObject.y == 2)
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
