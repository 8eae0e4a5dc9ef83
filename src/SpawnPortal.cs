/*
 * Creates one portal from PortlPrefab at PlacePortal's position and rotation when the scene
 * starts.
 */
using UnityEngine;

public class SpawnPortal : MonoBehaviour
{
    public static bool check = true;
    public GameObject PortlPrefab;

    public Transform PlacePortal;

    private void Start()
    {
        Instantiate(PortlPrefab, PlacePortal.transform.position, PlacePortal.transform.rotation);
    }


}
