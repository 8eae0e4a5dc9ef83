/*
 * Password terminal. Start builds a random four-digit code and shows it on a note. Every
 * startCheakPass seconds, Update checks a flag set by PlayerController, compares its entered text
 * with the code, and on a match sets the static TruePassword and the animator's "PasswordTrue"
 * flag.
 */
using TMPro;
using UnityEngine;

public class PC : MonoBehaviour
{
    public static string Password = "";
    public static bool TruePassword = false;
    public TMP_Text NoteText;
    public float startCheakPass = 1.0f;
    private float timePass;
    public Animator anim;
    private void Start() {
        // The static fields outlive scene loads, so they are cleared before a new code is built.
        TruePassword = false;
        Password = "";
        RandomPassword();
        anim = GetComponent<Animator>();
        NoteText.text = Password;
    }
    private void Update() {
        if(timePass <= 0){
            // The request flag is cleared before the comparison, so each entry is checked once,
            // even on a mismatch.
            if(PlayerController.CheakCheakValuePc){
                PlayerController.CheakCheakValuePc = false;
                if(Password == PlayerController.TextOnPc){
                    TruePassword = true;
                    anim.SetBool("PasswordTrue",true);
                }
            }
            timePass = startCheakPass;
        }else {
            timePass -= Time.deltaTime;
        }
    }
    public void RandomPassword()
    {
        for (int i = 0; i < 4; i++){
            // Each int in 0 to 9 is appended as a digit character, so leading zeros stay, as in
            // "0471".
            Password += Random.Range(0, 10);
        }
    }
}
