/*
 * Types dialogue lines letter by letter into a UI Text and steps through them on skip. Its static
 * lines and indices are filled by another script. After the last index it resets, hides itself and
 * lets the player move again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogMenu : MonoBehaviour
{
    public GameObject MobileUpramMenu;
    public static string[] lines;
    public float speedText;
    public Text dialogText;

    public bool CheakStartDialog = true;
    public GameObject Dialog;

    public static int index;
    public static int EndIndex;
    public static int StartIndex;
    // Start is called before the first frame update
    void Start()
    {
        CheakStartDialog = true;
    }

    void FixedUpdate()
    {
        // Runs on the first physics step after enabling, because NextLines sets the flag back
        // before deactivating the object.
        if(CheakStartDialog == true){
            StartIndex = index;
            dialogText.text = string.Empty;
            StartCoroutine(TypeLine());
            CheakStartDialog = false;
        }   
    }

    IEnumerator TypeLine(){
        foreach(char c in lines[index].ToCharArray()){
            dialogText.text += c;
            yield return new WaitForSeconds(speedText);
        }
    }

    public void skipText(){
        // The first skip finishes the current line at once; a second skip, once the full line
        // shows, advances.
        if(dialogText.text == lines[index]){
            NextLines();
        } else {
           StopAllCoroutines();
           dialogText.text = lines[index];
        }
    }

    private void NextLines(){
        if(index < EndIndex){
            index++;
            dialogText.text = string.Empty;
            StartCoroutine(TypeLine());
        } else {
            if(Menu.CheckMobileUprav == 1)MobileUpramMenu.SetActive(true);
            // Rewinds to the start, so reopening replays the same range.
            index = StartIndex;
            CheakStartDialog = true;
            gameObject.SetActive(false);
            PlayerController.cheakDialog = true;
        }
    }



}
