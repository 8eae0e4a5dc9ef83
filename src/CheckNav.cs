/*
 * Sends a NavMesh agent toward the target's current position every frame, with rotation and
 * up-axis updates turned off for 2D.
 */
using UnityEngine;
using UnityEngine.AI;

public class CheckNav : MonoBehaviour
{
    public Transform target;
    NavMeshAgent agent;
    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.updateRotation = false;
        agent.updateUpAxis = false;
    }

    // Update is called once per frame
    void Update()
    {
        agent.SetDestination(target.position);
    }
}
