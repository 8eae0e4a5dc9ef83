/*
 * Runs the player's gun: it turns the weapon sprite and lights toward the aim, fires bullets from
 * a magazine and refills the magazine from a reserve. Ammo, AllAmmo and the cooldown are static,
 * so other code can read them and they outlive a scene load; Start restores the counts from
 * startAmmo and StartAllAmmo. The mobile buttons only raise ShootMobileBool or ReloadMobileBool,
 * which Update consumes, and a reload completes through Invoke one second after it starts.
 */
using UnityEngine;
using Plugins.Audio.Core;
using TMPro;

public class Shooting : MonoBehaviour
{
    public static int Ammo = 7;
    public static int AllAmmo = 21;
    /// <summary>
    /// Static initialisers run in declaration order, so these capture 7 and 21 and keep those
    /// values after Ammo and AllAmmo change.
    /// </summary>
    public static int StartAllAmmo = AllAmmo;
    public static int startAmmo = Ammo;
    public static int Damage = 1;
    public static bool ReloadMobileBool = false;
    public static bool ShootMobileBool = false;
    public static bool ReloadNow = false;
    

    public float bulletForce = 50f;
    public float startTimeShoot = 0.35f;
    public Animator anim;

    public Joystick joysticShoot;

    public Transform firePoint;
    public GameObject BulletPrefab;
    public GameObject LightR;
    public GameObject LightL;
    private Rigidbody2D rb;



    public TextMeshProUGUI text;
    public TextMeshProUGUI alltext;
    public Camera cam;

    public static float timeShoot;
    public SourceAudio _source;

    private float TimeCheck;

    public static bool CheckShootForDors;
    // Start is called before the first frame update
    void Start()
    {
        ShootMobileBool = false;
        anim = transform.Find("spriteWeapon").GetComponent<Animator>();
        Ammo = startAmmo;
        AllAmmo = StartAllAmmo;
        text.text = Ammo + "";
        alltext.text = AllAmmo + "";
    }
    public void ReloadMobile()
    {
        ReloadMobileBool = true;
    }

    public void ShootMobile()
    {
        ShootMobileBool = true;
        // On an empty magazine the press also counts as a reload request, which Update handles on
        // its next frame.
        if (Ammo == 0 && timeShoot >=0)
        {
            ReloadMobile();
        }
        
    }
    void Update()
    {
        if (Time.timeScale == 1)
        {
            if (Menu.CheckMobileUprav == 2)
            {
                if (gameObject.transform.position.x - cam.ScreenToWorldPoint(Input.mousePosition)[0] < 0)
                {
                    transform.Find("spriteWeapon").GetComponent<SpriteRenderer>().flipY = true;
                    LightR.SetActive(true);
                    LightL.SetActive(false);
                }
                else
                {
                    transform.Find("spriteWeapon").GetComponent<SpriteRenderer>().flipY = false;
                    LightR.SetActive(false);
                    LightL.SetActive(true);
                }
            }
            else if (Menu.CheckMobileUprav == 1)
            {
                if (joysticShoot.Horizontal >= 0)
                {
                    transform.Find("spriteWeapon").GetComponent<SpriteRenderer>().flipY = true;
                    LightR.SetActive(true);
                    LightL.SetActive(false);
                }
                else
                {
                    transform.Find("spriteWeapon").GetComponent<SpriteRenderer>().flipY = false;
                    LightR.SetActive(false);
                    LightL.SetActive(true);
                }
            }

        }


        if (PlayerController.cheakDialog == true && Time.timeScale == 1)
        {

            if (AllAmmo >= 0)
            {
                if (Ammo > 0)
                {
                    // The cooldown only runs down while the magazine holds rounds. Once the
                    // cooldown is spent, the animator id is set to 1 and CheckShootForDors is
                    // cleared, so the flag stays true from a shot until its cooldown runs out.
                    if (timeShoot <= 0)
                    {
                        CheckShootForDors = false;
                        anim.SetInteger("id", 1);
                        // && binds tighter than ||, so a mouse click in mode 2, or a pending
                        // mobile press in any mode, fires.
                        if (Input.GetMouseButtonDown(0) && Menu.CheckMobileUprav == 2 || ShootMobileBool == true)
                        {
                            Shoot();
                            CheckShootForDors = true;
                            anim.SetInteger("id", 0);
                            timeShoot = startTimeShoot;
                        }
                    }
                    else
                    {
                        timeShoot -= Time.deltaTime;
                    }
                }

                // In mouse mode, releasing the button on an empty magazine starts a reload
                // automatically when the reserve still holds rounds.
                if (Input.GetMouseButtonUp(0) && Menu.CheckMobileUprav == 2 && Ammo <= 0 && AllAmmo != 0)
                {
                    ShootMobileBool = false;
                    _source.Play("reload");
                    anim.SetInteger("id", 3);
                    text.text = "Перезарядка";
                    Invoke("Reload", 1f);
                }
                // Because of operator precedence, the R key needs a spent cooldown and a non-zero
                // reserve, while a mobile reload request skips both checks; Reload then handles an
                // empty reserve.
                if (Input.GetKeyDown(KeyCode.R) && timeShoot <= 0 && AllAmmo != 0 || ReloadMobileBool == true)
                {
                    ReloadMobileBool = false;
                    _source.Play("reload");
                    anim.SetInteger("id", 3);
                    text.text = "Перезарядка";
                    Invoke("Reload", 1f);
                }
            }

            if (Ammo == 0 && AllAmmo == 0)
            {
                anim.SetInteger("id", 1);
                text.text = "0";
                alltext.text = "0";
            }
        }
    }

    private void Shoot()
    {
        if (Time.timeScale == 1)
        {
            ShootMobileBool = false;
            _source.Play("shoot");
            Vector3 rota = transform.eulerAngles;
            if (PlayerController.checkstandingbool == false)
            {
                // Unless PlayerController reports standing, shots spread: the integer Random.Range
                // adds 80 to 99 degrees, against exactly 90 when standing, to this object's z
                // rotation before the bullet is launched along firePoint.up.
                rota.z += Random.Range(80, 100);
            }
            else
            {
                rota.z += 90;
            }
            firePoint.rotation = Quaternion.Euler(rota);
            GameObject bulletIns = Instantiate(BulletPrefab, firePoint.position, firePoint.rotation);
            bulletIns.GetComponent<Rigidbody2D>().AddForce(firePoint.up * bulletForce, ForceMode2D.Impulse);
            Ammo -= 1;
            text.text = Ammo + "";
        }
    }

    private void Reload()
    {
        if (AllAmmo == 0)
        {
            text.text = "";
            alltext.text = "0";
        }
        else
        {
            anim.SetInteger("id", 4);
            // Example with startAmmo 7: Ammo 3 and AllAmmo 5 sum to 8, so 1 goes back to the
            // reserve and Ammo becomes 7; Ammo 0 and AllAmmo 5 give Ammo 5 and an empty reserve.
            if (AllAmmo < startAmmo)
            {
                Ammo += AllAmmo;
                if (Ammo > startAmmo)
                {
                    AllAmmo = Ammo - startAmmo;
                    Ammo = startAmmo;
                }
                else
                {
                    AllAmmo = 0;
                }
            }
            else
            {
                // Here the reserve holds at least startAmmo, so topping up cannot drive it
                // negative; for example, Ammo 2 with AllAmmo 21 leaves 16.
                AllAmmo -= (startAmmo - Ammo);
                Ammo = startAmmo;
            }
            alltext.text = AllAmmo + "";
            text.text = Ammo + "";
        }

    }

}
