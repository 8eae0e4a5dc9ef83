/*
 * Each frame shows the crosshair cursor when the static flag forces it, or when play runs at
 * normal speed with dialogue allowed; otherwise it shows the ordinary cursor.
 */
using UnityEngine;

public class ChangeCursor : MonoBehaviour
{
    public Texture2D pricelTexture;
    public Texture2D cursorTexture;

    public static bool CheckChangeOnPricel;

    // Update is called once per frame
    public void Update(){
        if(CheckChangeOnPricel == true || (PlayerController.cheakDialog == true && Time.timeScale == 1)){
            Cursor.SetCursor(pricelTexture, Vector2.zero, CursorMode.Auto);
        } else if (CheckChangeOnPricel == false || PlayerController.cheakDialog == false){
            Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);
        }
    }
}
