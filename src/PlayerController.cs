/*
 * Drives the player each frame: keyboard or joystick movement, dash, pickups, damage with a timed
 * invulnerability window, and interaction with nearby friends, PCs and notes. It also runs the
 * room-door cycle with ClassTriger1 and ClassTriger2. Touching a door while
 * ClassTriger2.CheckEnemy is zero and no fight is on opens it. Entering a "Triger1" area closes
 * the doors and starts a fight, and CheakAnimDors reopens them when the count returns to zero.
 * Several fields are static and shared with other scripts (Lives, cheakDialog, CheckTakedamage,
 * Desh_attack), so Start resets some of them on each scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class PlayerController : MonoBehaviour
{
    public GameObject[] AllLight;
    public Joystick joystickWalk;
    public GameObject MobileMenu;
    public GameObject VzaimodButton;
    public static GameObject Weapon;
    public static GameObject Katana;
    /// <summary>
    /// Set by the mobile dash button through DeshMobile and consumed by the next dash; a press
    /// during cooldown waits and fires when the cooldown ends.
    /// </summary>
    bool Check_DeshMobile;
    bool CheckActivePressObjectsMobileBool;
    public LayerMask FrendsMask;
    public LayerMask PCMask;
    public LayerMask NoteMask;
    public TMP_InputField InputText;
    public static string TextOnPc;
    public static bool ReklamaCheckBool = false;
    public static bool CheakCheakValuePc = false;
    /// <summary>
    /// While true the player can move and animate; opening a dialog, PC or note menu sets it false,
    /// and closing the PC or note menu sets it back.
    /// </summary>
    public static bool cheakDialog = true;
    public GameObject DialogMenu;
    public GameObject PcMenu;
    public GameObject CheakPanel;
    public GameObject NoteMenu;
    Animator animDoor;
    /// <summary>
    /// True while a room fight is in progress; doors open on contact only when it is false.
    /// </summary>
    public bool checkFight = true;
    public GameObject[] doors;
    /// <summary>
    /// Last door opened by OnCollisionEnter2D; the door methods and the "Triger1" handler
    /// dereference it and animDoor, so a door must have been opened before they reach those lines.
    /// </summary>
    GameObject openedDoor;
    public static int testIntAnim = 0; 
    public GameObject Heat1;
    public GameObject Heat2;
    public GameObject Heat3;
    public Plugins.Audio.Core.SourceAudio _source;
    float TimeWalkSound;
    Vector2 direction;
    public float speed = 10f;
    public int ColAddLives = 1;
    float StartTimeWalkSound = 0.4f;
    public Animator anim;
    /// <summary>
    /// Static, so it survives scene loads; Start resets it to 3, and CheckLives draws 0 to 3 hearts
    /// from it.
    /// </summary>
    public static int Lives = 3;
    public static bool checkstandingbool = false;
    /// <summary>
    /// True during the invulnerability window after a hit; FreimInvulnerability clears it when the
    /// timer runs out.
    /// </summary>
    public static bool CheckTakedamage = false;
    public static bool Desh_attack = false;
    public bool DeshDamageTrue = false;
    public GameObject portal;
    public Transform portalPoint;
    float timeDesh;
    /// <summary>
    /// Impulse size for a dash, multiplied by the input direction before AddForce.
    /// </summary>
    public int Desh = 300000;
    /// <summary>
    /// Also serves as the dash cooldown in seconds, loaded into timeDesh after each dash.
    /// </summary>
    public float startTimePortal = 1f;
    /// <summary>
    /// Build index of the scene the player died in, stored by Die before scene 1 loads.
    /// </summary>
    public static int Num_scene = 2;
    Rigidbody2D rb;
    public TextMeshProUGUI alltext;
    Vector2 mousePos;
    public bool CheckFreimInvulnerability = false;
    float TimeCheckFreimInvulnerability;
    public float StartCheckFreimInvulnerability = 1f;
    GameObject DorsCheckPoint;
    /// <summary>
    /// Armed 0.6 s after a door opens; OnTriggerStay2D uses it once to move the player through that
    /// door.
    /// </summary>
    bool CheckTeleportDors;
    /// <summary>
    /// Set when a door opens, so the closing sound and red light play only once per fight start.
    /// </summary>
    bool CheckTrigersSongs;
 

    void Start()
    {
        // Looks up children by exact name (Weapon/spriteWeapon and Katana/spriteKatana); a missing
        // child makes the lookup fail with an exception.
        Weapon = gameObject.transform.Find("Weapon").gameObject.transform.Find("spriteWeapon").gameObject;
        Katana = gameObject.transform.Find("Katana").gameObject.transform.Find("spriteKatana").gameObject;
        _source = gameObject.GetComponent<Plugins.Audio.Core.SourceAudio>();
        // PlayerPrefs.GetFloat returns 0 when the key was never saved, so sound is silent until a
        // volume is stored.
        _source.Volume = PlayerPrefs.GetFloat("VolumeSound");
        QualitySettings.vSyncCount = 0;
        // Mode 1 shows the on-screen controls and turns off every active object named "Light 2D";
        // mode 2 hides the controls.
        if (Menu.CheckMobileUprav == 1)
        {
            MobileMenu.SetActive(true);
            
            AllLight = FindObjectsOfType<GameObject>();
            for (int i = 0; i < AllLight.Length; i++)
            {
                if (AllLight[i].name == "Light 2D")
                {
                    AllLight[i].SetActive(false);
                }
            }
            
        }
        else if (Menu.CheckMobileUprav == 2)
        {
            MobileMenu.SetActive(false);
        }
        rb = GetComponent<Rigidbody2D>();
        Desh_attack = false;
        // Lives and the dash flag are static, so they are reset here to start each scene fresh.
        Lives = 3;
        ChangeCursor.CheckChangeOnPricel = true;
    }

    void Update()
    {
        // Input is read first so direction is current for FixedUpdate; lives are checked next, so
        // death is acted on in the same frame.
        Walking();
        CheckLives();
        CheakAnimDors();
        CheckActivePressObjects();
        CheakTruePassPrint();
        FreimInvulnerability();
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(portalPoint.position, 3f);
    }
    void FixedUpdate()
    {
        // Movement freezes while a menu has cleared cheakDialog; inside FixedUpdate,
        // Time.deltaTime gives the fixed step.
        if (cheakDialog == true)
        {
            rb.MovePosition(rb.position + direction * speed * Time.deltaTime);
        }
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        // Once per door opening: standing in a "Triger" area while that door's collider is off and
        // Shooting.CheckShootForDors is set moves the player to the first child of "triger2" under
        // the door's parent.
        if (CheckTeleportDors == true)
        {
            if (collision.gameObject.tag == "Triger")
            {
                if (openedDoor.GetComponent<BoxCollider2D>().enabled == false)
                {
                    if (Shooting.CheckShootForDors == true)
                    {
                        DorsCheckPoint = openedDoor.transform.parent.transform.Find("triger2").GetChild(0).gameObject;
                        rb.position = DorsCheckPoint.transform.position;

                        CheckTeleportDors = false;
                    }
                }
                
            }
        }
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Heart")
        {
            // Hearts are picked up only below 3 lives; ColAddLives is added, then capped at 5,
            // e.g. 2 + 1 = 3.
            if(Lives < 3)
            {
                _source.PlayOneShot("takeBufs");
                Lives += ColAddLives;
                Destroy(collision.gameObject);
                if (Lives > 5)
                {
                    Lives = 5;
                }
            }
            
        }
        if (collision.gameObject.tag == "BoxBullet")
        {
            // An ammo box is consumed only when the reserve is not full; 14 is added and capped,
            // e.g. 50 of 60 becomes 64, then 60.
            if (Shooting.AllAmmo != Shooting.StartAllAmmo)
            {
                _source.PlayOneShot("takeBufs");
                Shooting.AllAmmo += 14;
                if (Shooting.AllAmmo > Shooting.StartAllAmmo)
                {
                    Shooting.AllAmmo = Shooting.StartAllAmmo;
                }
                alltext.text = Shooting.AllAmmo.ToString();
                Destroy(collision.gameObject);
            }
        }
        if (collision.gameObject.tag == "EnemyBullet")
        {
            // Hits are ignored while CheckTakedamage is set; each counted hit restarts the
            // invulnerability timer.
            if (CheckTakedamage == false)
            {
                _source.PlayOneShot("takeDamage");
                Lives -= 1;
                CheckTakedamage = true;
                if (Lives < 0)
                {
                    Lives = 0;
                }
                TimeCheckFreimInvulnerability = StartCheckFreimInvulnerability;
            }
        }
        if (collision.gameObject.tag == "Enemy")
        {
            // Contact with an enemy does no harm while a damaging dash is active.
            if (Desh_attack == false && CheckTakedamage == false)
            {
                _source.PlayOneShot("takeDamage");
                CheckTakedamage = true;
                Lives -= 1;
                TimeCheckFreimInvulnerability = StartCheckFreimInvulnerability;
            }
        }
        if (collision.gameObject.tag == "Trap")
        {
            if (CheckTakedamage == false)
            {
                _source.PlayOneShot("takeDamage");
                CheckTakedamage = true;
                Lives -= 1;
                TimeCheckFreimInvulnerability = StartCheckFreimInvulnerability;
            }
        }

        if (collision.gameObject.tag == "Triger1")
        {
            if (ClassTriger1.IHaveNoEnemy == false)
            {
                // Plays the closing sound and schedules the red light only for the first entry
                // after a door opened; later entries skip it.
                if (openedDoor.GetComponent<BoxCollider2D>().isActiveAndEnabled == false && CheckTrigersSongs == true && checkFight == true)
                {
                    _source.PlayOneShot("dorsCloses");
                    StartCoroutine(OpensBoxColDoorRedCollor());
                    CheckTrigersSongs = false;
                }
                animDoor.SetInteger("DoorCheakAnim", 2);
                checkFight = true;
                

                // Every other door gets animation state 4, and those whose colliders are enabled
                // switch to the red light.
                doors = GameObject.FindGameObjectsWithTag("Door");
                for(int i = 0;i < doors.Length; i++)
                {
                    if (doors[i] != openedDoor)
                    {
                        doors[i].GetComponentInChildren<Animator>().SetInteger("DoorCheakAnim", 4);
                        if (doors[i].GetComponent<BoxCollider2D>().enabled == true)
                        {
                            doors[i].transform.parent.transform.Find("LightGreen").gameObject.SetActive(false);
                            doors[i].transform.parent.transform.Find("LightRed").gameObject.SetActive(true);
                        }
                     }
                }
            }
        }
    }

    IEnumerator OpensBoxColDoorRedCollor()
    {
        // Waits the same 0.6 s as OpensBoxColDoor, so the light changes after the door animation
        // has started.
        yield return new WaitForSeconds(0.6f);
        openedDoor.transform.parent.transform.Find("LightGreen").gameObject.SetActive(false);
        openedDoor.transform.parent.transform.Find("LightRed").gameObject.SetActive(true);
    }
    

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            if (Desh_attack == false && CheckTakedamage == false)
            {
                _source.PlayOneShot("takeDamage");
                Lives -= 1;
                CheckTakedamage = true;
                TimeCheckFreimInvulnerability = StartCheckFreimInvulnerability;
            }
        }
        if (collision.gameObject.tag == "Door")
        {
            // Opens only when the room is clear and no fight is running. It plays state 1, turns
            // off both lights, and disables the door's collider after 0.6 s. All other doors get
            // their colliders enabled, so only this door is passable.
            if (ClassTriger2.CheckEnemy == 0 && checkFight == false)
            {
                _source.PlayOneShot("dorsOpens");
                openedDoor = collision.gameObject;
                animDoor = collision.gameObject.GetComponentInChildren<Animator>(); 
                animDoor.SetInteger("DoorCheakAnim", 1);
                openedDoor.transform.parent.transform.Find("LightGreen").gameObject.SetActive(false);
                openedDoor.transform.parent.transform.Find("LightRed").gameObject.SetActive(false);
                StartCoroutine(OpensBoxColDoor());
                CheckTrigersSongs = true;
                doors = GameObject.FindGameObjectsWithTag("Door");
                for (int i = 0; i < doors.Length; i++)
                {
                    if (doors[i] != openedDoor)
                    {
                        doors[i].GetComponent<BoxCollider2D>().enabled = true;
                    }
                }
                
            }
        }
    }
    IEnumerator OpensBoxColDoor()
    {
        yield return new WaitForSeconds(0.6f);
        openedDoor.GetComponent<BoxCollider2D>().enabled = false;
        // Arms the one-time move through the door in OnTriggerStay2D.
        CheckTeleportDors = true;
    }
    public void Walking()
    {
        // The keyboard axes are used when the mobile controls are hidden, the joystick when they
        // are shown.
        if (MobileMenu.activeSelf == false)
        {
            direction.x = Input.GetAxisRaw("Horizontal");
            direction.y = Input.GetAxisRaw("Vertical");
        }
        else if (MobileMenu.activeSelf == true)
        {
            direction.x = joystickWalk.Horizontal;
            direction.y = joystickWalk.Vertical;
        }

        

        if (direction.x == 0 && direction.y == 0)
        {
            checkstandingbool = true;
        }
        else
        {
            checkstandingbool = false;
            // While moving, the walk sound repeats every StartTimeWalkSound (0.4 s).
            if (TimeWalkSound <= 0)
            {
                _source.PlayOneShot("walk");
                TimeWalkSound = StartTimeWalkSound;
            }
            else
            {
                TimeWalkSound -= Time.deltaTime;
            }
        }
        if (cheakDialog == true)
        {
            anim.SetFloat("Horizontal", direction.x);
            // Parameter names must match the Animator exactly, including "Verctical".
            anim.SetFloat("Verctical", direction.y);
            anim.SetFloat("Speed", direction.sqrMagnitude);

            // After the cooldown, Shift, right mouse (desktop only) or the mobile button stops the
            // body and applies direction * Desh. For example, direction (1,0) pushes 300000 along
            // x. Desh_attack, when enabled, stays true through the whole cooldown and is cleared
            // on the first idle frame after it.
            if (timeDesh <= 0)
            {
                if (Input.GetKeyDown(KeyCode.LeftShift) || ((Input.GetMouseButtonDown(1) && MobileMenu.activeSelf == false)) || Check_DeshMobile == true)
                {
                    if (DeshDamageTrue == true)
                    {
                        Desh_attack = true;
                    }
                    Check_DeshMobile = false;
                    rb.velocity = new Vector2(0f, 0f);
                    rb.AddForce(direction * Desh);
                    timeDesh = startTimePortal;
                }
                else
                {
                    Desh_attack = false;
                }
            }
            else
            {
                timeDesh -= Time.deltaTime;
            }
        }
        
    }

    /// <summary>
    /// UI button hook that requests a dash on the next Walking call.
    /// </summary>
    public void DeshMobile()
    {
        Check_DeshMobile = true;
    }

    public void CheckLives()
    {
        // Values outside 0 to 3 leave the hearts as they were.
        switch (Lives)
        {
            case 3:
                Heat1.SetActive(true);
                Heat2.SetActive(true);
                Heat3.SetActive(true);
                break;
            case 2:
                Heat1.SetActive(true);
                Heat2.SetActive(true);
                Heat3.SetActive(false);
                break;
            case 1:
                Heat1.SetActive(true);
                Heat2.SetActive(false);
                Heat3.SetActive(false);
                break;
            case 0:
                Heat1.SetActive(false);
                Heat2.SetActive(false);
                Heat3.SetActive(false);
                break;
        }
        // The first heart is hidden only at 0 lives, which triggers death.
        if (Heat1.activeSelf == false)
        {
            ChangeCursor.CheckChangeOnPricel = false;
            Die();
        }
        
    }

    Animator animDoorChildren;
    public void CheakAnimDors()
    {
        // Runs once per fight, when the count drops to zero: the entered door plays state 3, the
        // fight ends, and its light turns green if its collider is enabled.
        if (ClassTriger2.CheckEnemy == 0 && checkFight == true)
        {
            animDoor.SetInteger("DoorCheakAnim", 3);
            checkFight = false;
            if (openedDoor.GetComponent<BoxCollider2D>().enabled == true)
            {
                openedDoor.transform.parent.transform.Find("LightGreen").gameObject.SetActive(true);
                openedDoor.transform.parent.transform.Find("LightRed").gameObject.SetActive(false);
            }
        }
        // Runs in that same frame and every frame after while the count stays zero. Other doors
        // get state 3, and those with enabled colliders are then switched to state 6 with a green
        // light.
        if (ClassTriger2.CheckEnemy == 0 && checkFight != true)
        {
            doors = GameObject.FindGameObjectsWithTag("Door");
            for (int i = 0; i < doors.Length; i++)
            {
                if (doors[i] != openedDoor)
                {
                    doors[i].GetComponentInChildren<Animator>().SetInteger("DoorCheakAnim", 3);
                    if (doors[i].GetComponent<BoxCollider2D>().enabled == true)
                    {
                        doors[i].transform.parent.transform.Find("LightGreen").gameObject.SetActive(true);
                        doors[i].transform.parent.transform.Find("LightRed").gameObject.SetActive(false);
                        animDoorChildren = doors[i].GetComponentInChildren<Animator>();
                        animDoorChildren.SetInteger("DoorCheakAnim", 6);
                    }
                }
            }
        }
    }

    public void CheckActivePressObjectsMobile()
    {
        CheckActivePressObjectsMobileBool = true;
    }

    public void CheckActivePressObjects()
    {
        // Three 3-unit circles around portalPoint, one per layer mask; a PC counts only until
        // PC.TruePassword is true.
        Collider2D[] FrendsList = Physics2D.OverlapCircleAll(portalPoint.position, 3f, FrendsMask);
        Collider2D[] PcList = Physics2D.OverlapCircleAll(portalPoint.position, 3f, PCMask);
        Collider2D[] NoteList = Physics2D.OverlapCircleAll(portalPoint.position, 3f, NoteMask);

        // The hint panel is for desktop and the interaction button for mobile; both need something
        // in range, no open menu and no fight.
        if ((FrendsList.Length != 0 || (PcList.Length != 0 && PC.TruePassword != true) || NoteList.Length != 0) && 
            (cheakDialog == true && checkFight == false && MobileMenu.activeSelf == false))
        {
            CheakPanel.SetActive(true);
        }
        else
        {
            CheakPanel.SetActive(false);
        }

        if ((FrendsList.Length != 0 || (PcList.Length != 0 && PC.TruePassword != true) || NoteList.Length != 0) &&
                (cheakDialog == true && checkFight == false && MobileMenu.activeSelf == true))
        {
            VzaimodButton.SetActive(true);
        }
        else
        {
            VzaimodButton.SetActive(false);
        }


        // Lets DialogButnotWichFreends request the dialog from outside; the flag is cleared so it
        // opens once.
        if (DialogButnotWichFreends.CheckOnActiveDialig == true)
        {
            DialogButnotWichFreends.CheckOnActiveDialig = false;
            cheakDialog = false;
            OnDialogMenu();
        }

        // Checked in the order friend, PC, note; the returns keep one press from opening two
        // menus.
        if ((Input.GetKeyDown(KeyCode.E) && CheakPanel.activeSelf == true) ||
                (CheckActivePressObjectsMobileBool == true && VzaimodButton.activeSelf == true))
        {
            if (FrendsList.Length != 0)
            {
                VzaimodButton.SetActive(false);
                CheckActivePressObjectsMobileBool = false;
                cheakDialog = false;
                OnDialogMenu();
                return;
            }
        }
        if ((Input.GetKeyDown(KeyCode.E) && CheakPanel.activeSelf == true) ||
                (CheckActivePressObjectsMobileBool == true && VzaimodButton.activeSelf == true))
        {
            if (PcList.Length != 0 && PC.TruePassword != true)
            {
                VzaimodButton.SetActive(false);
                CheckActivePressObjectsMobileBool = false;
                cheakDialog = false;
                OnPcMenu();
                return;
            }
        }
        if ((Input.GetKeyDown(KeyCode.E) && CheakPanel.activeSelf == true) ||
                (CheckActivePressObjectsMobileBool == true && VzaimodButton.activeSelf == true))
        {
            if (NoteList.Length != 0)
            {
                VzaimodButton.SetActive(false);
                CheckActivePressObjectsMobileBool = false;
                cheakDialog = false;
                OnNoteMenu();
            }
        }

    }

    public void OnDialogMenu()
    {
        // The mobile controls are hidden while the dialog is open.
        MobileMenu.SetActive(false);
        ChangeCursor.CheckChangeOnPricel = false;
        DialogMenu.SetActive(true);
    }

    public void OnPcMenu()
    {
        ChangeCursor.CheckChangeOnPricel = false;
        PcMenu.SetActive(true);
    }

    public void OnNoteMenu()
    {
        ChangeCursor.CheckChangeOnPricel = false;
        NoteMenu.SetActive(true);
    }

    public void Teleport()
    {
        // The spawned portal effect is destroyed after 0.5 s.
        Destroy(Instantiate(portal, portalPoint.position, portalPoint.rotation), 0.5f);
    }

    public static void Die()
    {
        ChangeCursor.CheckChangeOnPricel = false;
        // The build index is saved in the static Num_scene so it survives the load of scene 1.
        Num_scene = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(1);
    }

    public void CheakTruePassPrint()
    {
        if (PC.TruePassword == true)
        {
            // Runs every frame, so the field keeps showing "True" once the password is solved.
            InputText.text = "True";
        }
    }

    public void CheakValuePc()
    {
        // Hands the typed text to another script through the static TextOnPc and
        // CheakCheakValuePc, clears the field and restores movement.
        CheakCheakValuePc = true;
        TextOnPc = InputText.text;
        PcMenu.SetActive(false);
        InputText.text = "";
        cheakDialog = true;
    }

    public void CheakSkipNote()
    {
        cheakDialog = true;
        NoteMenu.SetActive(false);
    }

    public void FreimInvulnerability()
    {
        // Sets the timer to 3 s, which only lengthens a window already running, since a new hit
        // resets the timer to StartCheckFreimInvulnerability.
        if(ReklamaCheckBool == true)
        {
            ReklamaCheckBool = false;
            TimeCheckFreimInvulnerability = 3;
        }
        if (CheckTakedamage == true)
        {
            // With the default of 1, a hit gives about one second of invulnerability; the timer is
            // then reloaded for the next hit.
            if (TimeCheckFreimInvulnerability <= 0)
            {
                CheckTakedamage = false;
                TimeCheckFreimInvulnerability = StartCheckFreimInvulnerability;
            }
            else
            {
                TimeCheckFreimInvulnerability -= Time.deltaTime;
            }
        }
    }
 }
