/*
 * Shared base for enemies. It holds lives, speed and the player reference, and drives walk
 * animation from the player's relative position. An enemy turns aggressive once the player enters
 * a range and drops pickups on death. player is static, so a single Beginning call sets it for
 * every enemy, and FixedUpdate needs it set. Subclasses call Live to check for death.
 */
using UnityEngine;
using Plugins.Audio.Core;

using System;
using YG;

public class ClassEnemy : MonoBehaviour
{
    public bool ActiveEnemy = false;

    public bool cheakAgr = true;
    
    public int dropChance = 10;

    public int dropChancePatrons = 80;

    public Animator anim;

    private Vector2 direction;

    public int Lives;
    public float speed;
    public static Transform player;

    public bool agr = false;
    public Transform AgrPoint;
    public float AgrRange;
    public LayerMask PlayerMask;
    public GameObject[] Bufs;

    public SourceAudio playerAudio;
    public GameObject[] Light;

    public virtual void Start(){
        // A value of 1 hides the Light objects and 2 shows them; any other value leaves them as
        // they are.
        if(Menu.CheckMobileUprav == 1 && Light != null){
            foreach(var x in Light){
                x.SetActive(false);
            }
        }else if(Menu.CheckMobileUprav == 2 && Light != null){
            foreach(var x in Light){
                x.SetActive(true);
            }
        }
// Difficulty setting 1 lowers speed by 2, once per Start.
if(YG.YandexGame.savesData.DificalYA == 1){
speed-= 2f;
}
        anim = GetComponent<Animator>();
    }

    public void FixedUpdate(){
        // Offsets from the player are rounded to whole units, so the animator sees 2.4 as 2 and
        // 0.4 as 0.
        direction.x = Convert.ToSingle(Math.Round((transform.position.x - player.position.x), 0));
        direction.y = Convert.ToSingle(Math.Round((transform.position.y - player.position.y), 0));

        anim.SetFloat("Horizontal", direction.x);
        anim.SetFloat("Verctical", direction.y);

        anim.SetBool("Walk", agr);

        // Aggression is one-way: cheakAgr is cleared, so the range is never checked again.
        if(cheakAgr && ActiveEnemy){
            if(Physics2D.OverlapCircleAll(AgrPoint.position, AgrRange, PlayerMask).Length!= 0){
                agr = true;
                cheakAgr = false;
            }
        }
    }
    public void Live(){
        if(Lives <= 0){
            // Destroy takes effect at the end of the frame, so the drop below still runs.
            Destroy(gameObject);
            // The int Range gives 1 to 99, so a dropChance of 10 passes on 9 of 99 values.
            if(UnityEngine.Random.Range(1, 100) < dropChance){
                // When there is more than one buff, Bufs[1] is favoured; otherwise a uniform pick
                // is made, which can still land on Bufs[1].
                if(Bufs.Length > 1 && UnityEngine.Random.Range(1, 100) < dropChancePatrons)Instantiate(Bufs[1], transform.position, transform.rotation);
                else Instantiate(Bufs[UnityEngine.Random.Range(0, Bufs.Length)], transform.position, transform.rotation);
            }
        }
    }

    public void Beginning(){
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerAudio = player.GetComponent<SourceAudio>();
    }

    public void TakeDamage(int damage){
            playerAudio.PlayOneShot("enemyTakeDamage");
            Lives-=damage;
    }

    public virtual void OnCollisionEnter2D(Collision2D collision){
        // A dash hit costs two lives and a bullet costs one; both play the hit sound on the
        // player's audio source.
        if(collision.gameObject.tag == "Player" && PlayerController.Desh_attack == true){
            playerAudio.PlayOneShot("enemyTakeDamage");
            Lives-= 2;
        }
        if(collision.gameObject.tag == "bullet"){
            playerAudio.PlayOneShot("enemyTakeDamage");
            Lives-=1;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(AgrPoint.position, AgrRange);
    }
   
}
