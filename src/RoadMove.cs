/*
 * Scrolls a road piece steadily along direction. On touching a FinisRoad trigger, it jumps up by
 * NumPixUp, so the pieces loop.
 */
using UnityEngine;

public class RoadMove : MonoBehaviour
{

    public Vector2 direction = Vector2.down;
     private Rigidbody2D rb;

    public float speed;
    public float NumPixUp = 20f;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        rb.MovePosition(rb.position + direction * Time.deltaTime * speed);
    }
    public void OnTriggerEnter2D(Collider2D collision){
        if(collision.gameObject.tag == "FinisRoad"){
            // The jump sets the position directly instead of going through MovePosition.
            rb.position = rb.position + new Vector2(0, NumPixUp);
         }
    }

    
}
