/*
 * Starts a dialogue when the player comes near. Once the player is inside a circle around
 * CheakPoint and the start flag is set, it hands its lines and the static start and end indices to
 * DialogMenu's static fields. It also marks a dialogue as active. ChangeIndex lets other code
 * choose a new range and re-arm the trigger.
 */
using UnityEngine;

public class DialogButnotWichFreends : MonoBehaviour
{
    public static bool cheakStartDialog = true;
    public static bool cheakChangeIndex = false;

    public string[] FrendLines;
    public static bool CheckOnActiveDialig = false;

    public int StartDialog;
    public int EndDialog;

    public static int StartDialogStatic;
    public static int EndDialogStatic;

    public Transform CheakPoint;
    public LayerMask PlayerMask;

    // Start is called before the first frame update
    void Start()
    {
        cheakStartDialog = true;
        // The static copies let ChangeIndex replace the range without an instance, and each Start
        // overwrites them with this object's values.
        StartDialogStatic = StartDialog;
        EndDialogStatic = EndDialog;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        // The gizmo is a 10 by 4 box, while the check in Update uses a circle of radius 4.
        Gizmos.DrawWireCube(CheakPoint.position, new Vector2(10, 4));
    }

    public static void ChangeIndex(int index1, int index2){
        StartDialogStatic = index1;
        EndDialogStatic = index2;

        cheakStartDialog = true;
    }

    private void Update(){
        if(Physics2D.OverlapCircleAll(CheakPoint.position, 4, PlayerMask).Length != 0){
            // Cleared after one hand-off, so the dialogue fires once per arming, whether by Start
            // or by ChangeIndex.
            if(cheakStartDialog){
                DialogMenu.lines = FrendLines;
                DialogMenu.index = StartDialogStatic;
                DialogMenu.StartIndex = StartDialogStatic;
                DialogMenu.EndIndex = EndDialogStatic;
                CheckOnActiveDialig = true;
                cheakStartDialog = false;
            }
        }
    }
}
