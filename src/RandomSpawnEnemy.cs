/*
 * Spawns enemy waves. Every startTimeCheak seconds it looks for objects tagged Enemy. When none
 * remain, it places LevelVolni enemies at random spawn points and grows the wave, until the wave
 * size passes MaxLevelVolni.
 */
using UnityEngine;

public class RandomSpawnEnemy : MonoBehaviour
{
    public static bool check = true;
    public int MaxLevelVolni;
    public int LevelVolni = 1;
    public GameObject[] EnemyPrefab;
    public Transform[] PlaceSpawnEnemy;
    public GameObject[] Enemy;

    public float startTimeCheak = 2f;
    public float timeCheak;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(timeCheak <= 0){
            Enemy = GameObject.FindGameObjectsWithTag("Enemy");
            timeCheak = startTimeCheak;
            // With MaxLevelVolni 3, waves of 1, 2 and 3 enemies come, and then spawning stops.
            if(Enemy.Length == 0 && LevelVolni <= MaxLevelVolni){
                for(int i = 0; i < LevelVolni; i++){
                    // Each enemy gets a random prefab and a random point, but always the rotation
                    // of the first point.
                    Instantiate(EnemyPrefab[Random.Range(0, EnemyPrefab.Length)], PlaceSpawnEnemy[Random.Range(0, PlaceSpawnEnemy.Length)].transform.position, PlaceSpawnEnemy[0].transform.rotation);
                }
                    LevelVolni++;
                }
        } else {
            timeCheak -= Time.deltaTime;
        }
    }
}
