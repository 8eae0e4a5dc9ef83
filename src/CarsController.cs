/*
 * Drives the player car in the road minigame. It reads keyboard axes each frame and moves the body
 * in physics steps while dialogue allows it. Lives is mirrored onto three heart objects, and the
 * game switches to scene 1 once lives run out. Enemies, enemy bullets and traps cost a life, while
 * heart pickups add one and are destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarsController : MonoBehaviour
{
    private Rigidbody2D rb;
    private Vector2 direction;

    public int Lives = 3;

    public float speed = 10f;

    /// <summary>
    /// Static and shared by all instances; while it is false, FixedUpdate skips movement, though
    /// input is still read.
    /// </summary>
    public static bool cheakDialog = true;

    public GameObject Heat1;
    public GameObject Heat2;
    public GameObject Heat3;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        direction.x = Input.GetAxisRaw("Horizontal");
        direction.y = Input.GetAxisRaw("Vertical");

        // Forward input is slowed to two thirds, so 1 becomes about 0.667; backward input stays at
        // full strength.
        if(direction.y > 0){
            direction.y = direction.y / 1.5f;
        }

        // Only values 0 to 3 change the hearts; above 3 after pickups, or below 0, the display
        // keeps its last state.
        switch(Lives){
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

        if(Lives <= 0){
            Die();
        }

    }

    private void FixedUpdate(){
        if(cheakDialog)rb.MovePosition(rb.position + direction * speed * Time.deltaTime);
    }

    public void Die(){
        // Records the current build index in PlayerController.Num_scene before loading build index
        // 1.
        PlayerController.Num_scene = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(1);
    }

    public void OnCollisionEnter2D(Collision2D collision){
        if(collision.gameObject.tag == "Enemy"){
            Lives-= 1;
        }
    }

    public void OnTriggerEnter2D(Collider2D collision){
        if(collision.gameObject.tag == "Heart"){
            Lives+= 1;
            Destroy(collision.gameObject);
        }

        if(collision.gameObject.tag == "EnemyBullet"){
            Lives-= 1;
            // Only bullet hits clamp at zero; the other damage sources can drive Lives negative.
            if(Lives < 0)Lives = 0;
        }

        // An enemy collider set as a trigger costs a life here, separately from solid contacts in
        // OnCollisionEnter2D.
        if(collision.gameObject.tag == "Enemy"){
            Lives-= 1;
        }

        if(collision.gameObject.tag == "Trap"){
            Lives-= 1;
        }
    }
}
