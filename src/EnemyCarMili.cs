/*
 * An enemy car that is aggressive from the start and drives toward the player. After touching the
 * player, it heads away at double speed for 0.2 seconds before chasing again. It loses lives to
 * bullets and dash attacks and is destroyed at zero.
 */
using UnityEngine;

public class EnemyCarMili : ClassEnemy
{
    public float startTimeBtwRun = 1;
    private float TimeBtwRun;

    private float retreatTime = 0.2f;

    private bool retreating = false;
    private void Start()
    {
        agr = true;
        Beginning();    
    }

    // Update is called once per frame
    void Update()
    {
        CarLives();
        // TimeBtwRun starts at zero and is never reset here, so the countdown branch only runs
        // while agr is false.
        if(TimeBtwRun <= 0 && agr == true){
            if(retreating == false)transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
                else {
                    transform.position = Vector2.MoveTowards(transform.position, player.position, -speed * 2 * Time.deltaTime);
                    if(retreatTime <= 0){
                        retreating = false;
                        retreatTime = 0.2f;
                    } else {
                        retreatTime -= Time.deltaTime;
                    }
                }
        }
        else TimeBtwRun -= Time.deltaTime;

    }

    private void CarLives(){
        if(Lives <= 0){
            Destroy(gameObject);
        }
    }


    private void OnCollisionEnter2D(Collision2D collision){
        if(collision.gameObject.tag == "Player"){
            retreating = true;
        }
        if(collision.gameObject.tag == "Player" && PlayerController.Desh_attack == true){
            Lives-= 2;
        }
        if(collision.gameObject.tag == "bullet"){
            Lives--;
        }
    }

}
