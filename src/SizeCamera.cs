/*
 * Sets the camera's orthographic size by control mode: 20 for mode 2, 15 for mode 1, unchanged
 * otherwise.
 */
using UnityEngine;

public class SizeCamera : MonoBehaviour
{
    public Camera cam;

    private void Start()
    {
        if(Menu.CheckMobileUprav == 2)
        {
            cam.orthographicSize = 20f;
        }
        else if(Menu.CheckMobileUprav == 1)
        {
            cam.orthographicSize = 15f;
        }
    }
   
}
