/*
 * Runs an enemy that keeps away from the player and, while agr is set, periodically spawns a
 * random prefab from Enemy at SpawnPoint.
 */
using UnityEngine;
using YG;

public class EnemySummoner : ClassEnemy
{
    private bool walking = true;
    public GameObject[] Enemy;
    private GameObject CalledEnemy;
    public Transform SpawnPoint;
    public float timeSpawn;
    private float timer;
    public float stoppongDistance;

    public override void Start()
    {
        base.Start();
        Beginning();
        // timer is loaded before the difficulty check, so when DificalYA is 1 the 10 second
        // interval applies only from the second spawn onward.
        timer = timeSpawn;
        if (YandexGame.savesData.DificalYA == 1)
        {
            timeSpawn = 10f;
        }
    }

    void Update()
    {
        Live();
        
        if (agr)
        {
            anim.SetBool("Walk", walking);
            // Outside stoppongDistance the step is zero, so the enemy stays put; inside it, a
            // negative step moves the enemy away from the player.
            if (Vector2.Distance(transform.position, player.position) > stoppongDistance)
            {
                transform.position = Vector2.MoveTowards(transform.position, player.position, 0 * speed * Time.deltaTime);
                walking = false;
            }
            else
            {
                transform.position = Vector2.MoveTowards(transform.position, player.position, -speed * Time.deltaTime);
                walking = true;
            }
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                timer = timeSpawn;
                CalledEnemy = Instantiate(Enemy[Random.Range(0, Enemy.Length)], SpawnPoint.position, SpawnPoint.rotation);
                // The spawned enemy is placed under this summoner's parent and keeps its world
                // position.
                CalledEnemy.transform.SetParent(gameObject.transform.parent, true);
            }
        }
    }
}
