/*
 * When an object tagged "Player" enters this trigger, the room is locked. Enemies found in a box
 * around CheckPoint are made aggressive, and the door's collider is enabled if any were found. The
 * enemy count is then published through ClassTriger2's static fields. After that, Update rescans
 * the box every startTimeCheak seconds and writes the live count to ClassTriger2.CheckEnemy,
 * stopping once it reaches zero. PlayerController watches that count to reopen doors.
 */
using UnityEngine;

public class ClassTriger1 : MonoBehaviour
{
    public GameObject Door;
    public static bool IHaveNoEnemy;
    /// <summary>
    /// Filled once in Start and refreshed by each rescan; OnTriggerEnter2D acts on whatever the
    /// latest scan found.
    /// </summary>
    public Collider2D[] EnemyTest;

    public Transform CheckPoint;
    public int CheckWidth;
    public int CheckHeight; 

    public LayerMask EnemyMask;

    public float timeCheak;
    public float startTimeCheak = 1f;
    public bool CheakTriger;

    private void Start()
    {
        // The initial scan lets an entry that happens before any rescan still see the room's
        // enemies.
        EnemyTest = Physics2D.OverlapBoxAll(CheckPoint.position, new Vector2(CheckWidth, CheckHeight), 0,EnemyMask);
    }

    public void Update()
    {
        if (CheakTriger == true)
        {
            // timeCheak counts down by frame time, so with startTimeCheak 1 a rescan happens about
            // once per second.
            if (timeCheak <= 0)
            {
                EnemyTest = Physics2D.OverlapBoxAll(CheckPoint.position, new Vector2(CheckWidth, CheckHeight), 0, EnemyMask);
                ClassTriger2.CheckEnemy = EnemyTest.Length;
                timeCheak = startTimeCheak;
                // A zero count stops rescanning until the player enters the trigger again.
                if (ClassTriger2.CheckEnemy == 0)
                {
                    CheakTriger = false;
                }
                for(int i = 0; i < EnemyTest.Length; i++)
                {
                    // Every collider matched by EnemyMask is expected to carry a ClassEnemy
                    // component here.
                    if (EnemyTest[i].GetComponent<ClassEnemy>().agr == false)
                    {
                        EnemyTest[i].GetComponent<ClassEnemy>().agr = true;
                    }
                }

            }
            else
            {
                timeCheak -= Time.deltaTime;
            }
        }
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(CheckPoint.position, new Vector2(CheckWidth, CheckHeight));
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            PlayerController.testIntAnim = 2;
            for(int i = 0; i < EnemyTest.Length; i++)
            {
                if (EnemyTest[i] != null && EnemyTest[i].GetComponent<ClassEnemy>().agr == false)
                {
                    EnemyTest[i].GetComponent<ClassEnemy>().agr = true;
                }
            }
            // The door only blocks the way if the last scan found at least one enemy.
            if(EnemyTest.Length != 0)
            {
                Door.GetComponent<BoxCollider2D>().enabled = true;
            }
            
            // ClassTriger2 clears this flag once the shared count is zero.
            ClassTriger2.check = true;
            CheakTriger = true;

            ClassTriger2.CheckEnemy = EnemyTest.Length;
        }
    }
}
