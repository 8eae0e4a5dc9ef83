/*
 * Handles the player's melee attack: it turns the katana sprite and side lights toward the aim,
 * starts an attack when input arrives and the cooldown is spent, and the Attack coroutine applies
 * damage a quarter second later. Menu.CheckMobileUprav selects the input mode, 2 for the mouse and
 * 1 for the on-screen joystick and attack button. AttackMobile sets AttackMobileBool, which stays
 * true until the coroutine ends.
 */
using Plugins.Audio.Core;
using System.Collections;
using UnityEngine;

public class KatanaAttack : MonoBehaviour
{
    public static int Damage = 2;

    private float timeAttack;
    public float StartTimeAttack = 0.7f;

    public GameObject SpleshPrefab;
    public Transform SpleshPoint;
    public float attacRange;
    public LayerMask enemyMask;
    public LayerMask objectMask;

    public GameObject hitEnemyEffect;
    public GameObject hitEffect;

    private SourceAudio playerAudio;

    public Camera cam;
    public Animator anim;

    public static bool AttackMobileBool = false;

    public GameObject LightL;
    public GameObject LightR;

    public Joystick joysticShoot;

    void Start()
    {
        AttackMobileBool = false;
        anim = gameObject.transform.Find("spriteKatana").gameObject.GetComponent<Animator>();
        playerAudio = GameObject.FindWithTag("Player").GetComponent<SourceAudio>();
    }

    public void AttackMobile()
    {
        AttackMobileBool = true;
    }

    void Update()
    {
        if (Menu.CheckMobileUprav == 2)
        {
            // Mouse mode: when the mouse's world x lies to the right of this object, the sprite is
            // flipped and the right light is enabled.
            if (gameObject.transform.position.x - cam.ScreenToWorldPoint(Input.mousePosition)[0] < 0)
            {
                transform.Find("spriteKatana").GetComponent<SpriteRenderer>().flipY = true;
                LightR.SetActive(true);
                LightL.SetActive(false);
            }
            else
            {
                transform.Find("spriteKatana").GetComponent<SpriteRenderer>().flipY = false;
                LightR.SetActive(false);
                LightL.SetActive(true);
            }
        }
        else if(Menu.CheckMobileUprav == 1)
        {
            // Joystick mode: a horizontal value of 0 counts as facing right.
            if (joysticShoot.Horizontal >= 0)
            {
                transform.Find("spriteKatana").GetComponent<SpriteRenderer>().flipY = true;
                LightR.SetActive(true);
                LightL.SetActive(false);
            }
            else
            {
                transform.Find("spriteKatana").GetComponent<SpriteRenderer>().flipY = false;
                LightR.SetActive(false);
                LightL.SetActive(true);
            }
        }

        if (PlayerController.cheakDialog == true)
        {
            // An attack can start only once the cooldown is spent and the time scale is 1; in
            // every other case the cooldown keeps counting down.
            if (timeAttack <= 0 && Time.timeScale == 1)
            {
                // && binds tighter than ||, so this reads as holding the mouse button in mode 2,
                // or a pending mobile press in mode 1. Holding the button repeats the attack every
                // StartTimeAttack seconds.
                if (Input.GetMouseButton(0) && Menu.CheckMobileUprav == 2 || AttackMobileBool == true && Menu.CheckMobileUprav == 1)
                {
                    anim.SetBool("Attack", true);
                    StartCoroutine(Attack());
                    timeAttack = StartTimeAttack;
                }
            }
            else
            {
                timeAttack -= Time.deltaTime;
            }
        }
    } 
    IEnumerator Attack()
    {
        // With the default 0.7 second cooldown, the hit lands 0.25 seconds in, leaving 0.45
        // seconds before the next attack can start.
        yield return new WaitForSeconds(0.25f);
        playerAudio.PlayOneShot("Katana");
        Instantiate(SpleshPrefab, SpleshPoint.position, SpleshPoint.rotation);
        Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(SpleshPoint.position, attacRange, enemyMask);
        Collider2D[] hitObject = Physics2D.OverlapCircleAll(SpleshPoint.position, attacRange, objectMask);

        if (hitEnemies.Length != 0)
        {
            for (int i = 0; i < hitEnemies.Length; i++)
            {
                // Every collider in enemyMask must carry a ClassEnemy. Enemies take Damage (2 by
                // default) and objects take Damage + 1 (3), and each hit spawns its own
                // short-lived effect.
                hitEnemies[i].GetComponent<ClassEnemy>().TakeDamage(Damage);
                GameObject effect = Instantiate(hitEnemyEffect, SpleshPoint.position, Quaternion.identity);
                Destroy(effect, 0.2f);
            }
        }
        if (hitObject.Length != 0)
        {
            for (int i = 0; i < hitObject.Length; i++)
            {
                hitObject[i].GetComponent<Object>().TakeDamage(Damage + 1);
                GameObject effect = Instantiate(hitEffect, SpleshPoint.position, Quaternion.identity);
                Destroy(effect, 0.2f);
            }
        }

        anim.SetBool("Attack", false);
        AttackMobileBool = false;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(SpleshPoint.position, attacRange);
    }
}
