/*
 * Drives a crosshair object each frame. In PC mode (2), with time running and
 * PlayerController.cheakDialog true, it follows the mouse in world space. When paused, or when
 * cheakDialog is false, it hides in favour of the system cursor. In mobile mode (1) with auto-aim
 * on, it scans enemy colliders within RangeAutoAim and snaps to the nearest. It writes the static
 * mouseCursorPos and stopAutoAim for other scripts.
 */
using UnityEngine;
using System;

public class MoveCursor : MonoBehaviour
{
    public Camera cam;
    public GameObject MainCursor;
    /// <summary>
    /// Radius in world units of the enemy scan, also drawn as a gizmo in the editor.
    /// </summary>
    public float RangeAutoAim = 25;
    public LayerMask EnemyLayer;
    public Collider2D[] Enemys;
    public Collider2D MainEnemy;
    public static Vector2 mouseCursorPos;

    public static bool stopAutoAim;
    private void Awake()
    {
        Cursor.visible = false;
    }
    private void Update()
    {
        // Hides the crosshair whenever auto-aim is off; the PC branch below turns it back on in
        // the same frame.
        if(WeaponController.OnAutoPricel == false){
            MainCursor.SetActive(false);
        }
        // The branches are checked in order, so PC mouse following wins whenever the game runs and
        // cheakDialog is true.
        if(Time.timeScale == 1.0f && PlayerController.cheakDialog == true && Menu.CheckMobileUprav == 2){
            Cursor.visible = false;
            MainCursor.SetActive(true);
            Vector2 mouseCursorPos = cam.ScreenToWorldPoint(Input.mousePosition);
            MainCursor.transform.position = mouseCursorPos;
            return;
        } else if (Time.timeScale == 0.0f){
            MainCursor.SetActive(false);
            Cursor.visible = true;
            return;
        }  else if(PlayerController.cheakDialog == false){
            MainCursor.SetActive(false);
            Cursor.visible = true;
            return;
        } else if(Menu.CheckMobileUprav == 1 && WeaponController.OnAutoPricel == true){
            Cursor.visible = true;
            MainCursor.SetActive(true);
                
            // Enemy colliders whose shape touches a circle around this object's position.
            Enemys = Physics2D.OverlapCircleAll(gameObject.transform.position,RangeAutoAim, EnemyLayer);
            // With no enemies, the target is dropped and auto-aim switches itself off, so from the
            // next frame the crosshair stays hidden.
            if(Enemys.Length == 0){
                MainCursor.SetActive(false);
                MainEnemy = null;
                stopAutoAim = true;
                WeaponController.OnAutoPricel = false;
            }
            for (int i = 0; i < Enemys.Length; i++){
                MainCursor.SetActive(true);
                stopAutoAim = false;
                // MainEnemy persists across frames. The first enemy is taken only when there is
                // none, and later ones replace it when closer.
                if(MainEnemy == null){
                    MainEnemy = Enemys[i];
                } else if (Enemys.Length != 0) {
                    float enemyDistanceX = Math.Abs(Enemys[i].transform.position.x - gameObject.transform.position.x);
                    float enemyDistanceY = Math.Abs(Enemys[i].transform.position.y - gameObject.transform.position.y);
                    float mainDistanceX = Math.Abs(MainEnemy.transform.position.x - gameObject.transform.position.x);
                    float mainDistanceY = Math.Abs(MainEnemy.transform.position.y - gameObject.transform.position.y);
                    // Closeness is the sum of the x and y gaps. For example, offsets (3, 4) give 7
                    // and lose to (6, 0) at 6.
                    if (enemyDistanceX + enemyDistanceY < mainDistanceX + mainDistanceY){
                        MainEnemy = Enemys[i];
                    }
                    mouseCursorPos = MainEnemy.transform.position;
                    MainCursor.transform.position = mouseCursorPos;
                } 
            }
        }
    }
    private void OnDrawGizmosSelected(){
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(gameObject.transform.position, RangeAutoAim);
    }
}
