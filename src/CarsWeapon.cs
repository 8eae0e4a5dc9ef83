/*
 * Fires bullets with the left mouse button, one per cooldown, while ammo lasts. A TextMeshPro
 * label shows the count or a reload notice. Reload refills ammo to its starting value two seconds
 * after it is requested.
 */
using UnityEngine;
using TMPro;

public class CarsWeapon : MonoBehaviour
{ 
    public int Ammo = 5;
    private int StartAmmo;

    public Transform firePoint;
    public GameObject BulletPrefab;

    public TextMeshPro text;

    private Camera cam;

    private Vector2 mousePos;

    public float bulletForce = 50f;
    public float startTimeShoot = 1f;
    private float timeShoot;
    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
        StartAmmo = Ammo;
        text.text = Ammo.ToString();
        mousePos = cam.ScreenToWorldPoint(Input.mousePosition); 
    }

    // Update is called once per frame
    void Update()
    {
        if(Ammo > 0){
            // The cooldown only counts down while ammo is left, and a click is accepted only once
            // it reaches zero.
            if(timeShoot <= 0){
                if(Input.GetMouseButtonDown(0)){
                    Shoot();
                    text.text = Ammo.ToString();
                    timeShoot = startTimeShoot;
                }
            } else {
                timeShoot -= Time.deltaTime;
            }
        }

        // Each click at zero ammo schedules another Reload, so several clicks queue several
        // refills.
        if(Input.GetMouseButtonDown(0) && Ammo == 0){
            text.text = "Reload";
            Invoke("Reload", 2f);
        }

        if(Input.GetKeyDown(KeyCode.R)){
            text.text = "Reload";
            Invoke("Reload", 2f);
        }

    }

    private void Shoot(){
        // Shots are ignored unless timeScale is exactly 1, and Ammo only drops when a bullet is
        // spawned.
        if(Time.timeScale == 1){
            Vector3 angles = transform.eulerAngles;
            // Adds 80 to 99 degrees to the car's Z angle, since the int Range excludes 100; an
            // angle of 0 becomes 80 to 99.
            angles.z += UnityEngine.Random.Range(80, 100 );

            firePoint.rotation = Quaternion.Euler(angles);

            GameObject bullet = Instantiate(BulletPrefab, firePoint.position, firePoint.rotation);
            Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
            rb.AddForce(firePoint.up * bulletForce, ForceMode2D.Impulse);
            Ammo-=1;
        }   
    }

    private void Reload(){
        Ammo = StartAmmo;
        text.text = Ammo.ToString();
    }
}
