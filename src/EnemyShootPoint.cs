/*
 * Rotates this object about z each frame so its x axis points from the player toward it; for a
 * player directly above, the angle is -90 degrees.
 */
using UnityEngine;

public class EnemyShootPoint : MonoBehaviour
{
    private Transform player;
    private Vector3 difference;
    private float rotateZ;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        difference = player.transform.position - transform.position;
        rotateZ = Mathf.Atan2(-difference.y, -difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, rotateZ);

    }
}
