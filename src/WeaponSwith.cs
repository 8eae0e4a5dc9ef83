/*
 * Toggles the player between a gun and a melee weapon by switching which weapon objects, texts,
 * logo and UI buttons are active. A Q press, any mouse-wheel movement or the mobile button flag
 * triggers the swap in Update, which then starts a half-second cooldown.
 */
using UnityEngine;

public class WeaponSwith : MonoBehaviour
{
    public GameObject Gun;
    public GameObject LogoGun;
    public GameObject miliWeapon;
    public GameObject text1;
    public GameObject text2;
    /// <summary>
    /// Set by WeaponSwithMobile and cleared only when a swap passes the cooldown and timeScale
    /// checks.
    /// </summary>
    private bool WeaponSwithMobileBool;
    public GameObject butnWeapon;
    public GameObject butnKatana;

    public void WeaponSwithMobile()
    { 
        WeaponSwithMobileBool = true;
    }

    public void Start()
    {
        butnWeapon.SetActive(true);
        butnKatana.SetActive(false);
    }
    // Update is called once per frame
    private float WepSwith;
    /// <summary>
    /// Cooldown in seconds; WepSwith starts at 0, so the first swap is allowed at once.
    /// </summary>
    private float StartWepSwith = 0.5f;
    void Update()
    {
        if (WepSwith <= 0)
        {
            float scroll = Input.GetAxis("Mouse ScrollWheel");
            // Input is ignored unless Time.timeScale is exactly 1, so a paused game cannot swap.
            if ((Input.GetKeyDown(KeyCode.Q) || scroll != 0 || WeaponSwithMobileBool) && Time.timeScale == 1)
            {
                WeaponSwithMobileBool = false;
                if (Gun.activeInHierarchy == true)
                {
                    butnWeapon.SetActive(false);
                    butnKatana.SetActive(true);
                    Gun.SetActive(false);
                    miliWeapon.SetActive(true);
                    text1.SetActive(false);
                    text2.SetActive(false);
                    LogoGun.SetActive(false);
                }
                else
                    if (miliWeapon.activeInHierarchy == true)
                    {
                        butnWeapon.SetActive(true);
                        butnKatana.SetActive(false);
                        Gun.SetActive(true);
                        miliWeapon.SetActive(false);
                        text1.SetActive(true);
                        text2.SetActive(true);
                        LogoGun.SetActive(true);
                    }
                // The cooldown restarts even if neither weapon was active and nothing changed.
                WepSwith = StartWepSwith;
            }
        }
        else
        {
            // A mobile press during the cooldown stays pending and fires once the timer reaches
            // zero.
            WepSwith -= Time.deltaTime;
        }
    }
}
