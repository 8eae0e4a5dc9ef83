/*
 * Walks this object between randomly chosen moveSpots, pausing startWaitTime seconds at each, and
 * destroys it once no object tagged Enemy remains in the scene.
 */
using UnityEngine;

public class EnemyPatrol : MonoBehaviour
{
    public float speed;
    private float waitTime;
    public float startWaitTime;
    public GameObject[] Enemy;

    public Transform[] moveSpots;
    private int randomSpot;

    void Start()
    {
        waitTime = startWaitTime;

        // Random.Range with ints excludes the upper bound, so the index stays inside moveSpots,
        // which must hold at least one entry; the same spot can be picked twice in a row.
        randomSpot = Random.Range(0, moveSpots.Length);
    }

    void Update()
    {
        Enemy = GameObject.FindGameObjectsWithTag("Enemy");
        transform.position = Vector2.MoveTowards(transform.position, moveSpots[randomSpot].position, speed * Time.deltaTime);

        if (Vector2.Distance(transform.position, moveSpots[randomSpot].position) < 0.2f)
        {
            if (waitTime <= 0)
            {
                randomSpot = Random.Range(0, moveSpots.Length);
                waitTime = startWaitTime;
            }
            else
            {
                waitTime -= Time.deltaTime;
            }
        }
        if (Enemy.Length == 0){
            Destroy(gameObject);
        }
    }
}
