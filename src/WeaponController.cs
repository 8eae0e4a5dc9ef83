/*
 * Rotates this weapon object to aim, but only while Time.timeScale is exactly 1. In mode 2 it aims
 * at the mouse, and in mode 1 at MoveCursor.mouseCursorPos while auto-aim is on. In mode 1 the
 * shoot joystick overrides this. Any tilt aims along the stick, turns auto-aim off and raises the
 * mobile request flags read by Shooting and KatanaAttack.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
    public Camera cam;
    public float offset;
    public static bool OnAutoPricel = true;
    private bool CanAskReload = true;
    public Joystick joysticShoot;
    void Update()
    {
        if (Time.timeScale == 1f)
        {
            if(Menu.CheckMobileUprav == 2)
            {
                Vector3 position = cam.ScreenToWorldPoint(Input.mousePosition) - transform.position;
                // Both components are negated, so the angle points from the target back to the
                // weapon. A target straight above gives Atan2(-1, -0), i.e. -90 degrees, before
                // offset is added.
                float angle = Mathf.Atan2(-position.y, -position.x) * Mathf.Rad2Deg;

                transform.rotation = Quaternion.Euler(0f, 0f, angle + offset);
            }
            else if(Menu.CheckMobileUprav == 1)
            {
                if(OnAutoPricel == true)
                {
                    Vector3 position = new Vector3(MoveCursor.mouseCursorPos.x, MoveCursor.mouseCursorPos.y, 0) - transform.position;
                    float angle = Mathf.Atan2(-position.y, -position.x) * Mathf.Rad2Deg;

                    transform.rotation = Quaternion.Euler(0f, 0f, angle + offset);
                }
            }
            if (Menu.CheckMobileUprav == 1)
            {
                if (joysticShoot.Vertical != 0 || joysticShoot.Horizontal != 0)
                {
                    
                    float angle = Mathf.Atan2(-joysticShoot.Vertical, -joysticShoot.Horizontal) * Mathf.Rad2Deg;

                    transform.rotation = Quaternion.Euler(0f, 0f, angle + offset);
                    OnAutoPricel = false;
                    // A shot is requested once the cooldown is over. Otherwise, with an empty
                    // magazine and reserve left, a single reload is requested until the next shot
                    // window resets CanAskReload.
                    if (Shooting.timeShoot <= 0)
                    {
                        CanAskReload = true;
                        Shooting.ShootMobileBool = true;
                    }
                    else if(Shooting.timeShoot >= 0 && Shooting.Ammo <= 0 && Shooting.AllAmmo != 0 && CanAskReload == true)
                    {
                        CanAskReload = false;
                        Shooting.ReloadMobileBool = true;
                    }

                    // A katana attack is requested on every frame the stick is tilted.
                    KatanaAttack.AttackMobileBool = true;
                }
                else if (joysticShoot.Vertical == 0 || joysticShoot.Horizontal == 0)
                {
                    OnAutoPricel = true;
                }
            }
        }
    }
}
