/*
 * Hands a character's dialog lines to DialogMenu once the player comes within 4 units of
 * CheakPoint. The start and end indices and the start flag are static, so every instance shares
 * them: the last Start to run sets the range, and ChangeIndex sets a new range and re-arms the
 * flag so the next approach starts that dialog.
 */
using TMPro;
using UnityEngine;

public class Frends : MonoBehaviour
{
    public static bool cheakStartDialog = true;
    public static bool cheakChangeIndex = false;
    public string[] FrendLines;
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
        StartDialogStatic = StartDialog;
        EndDialogStatic = EndDialog;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(CheakPoint.position, 4f);
    }
    public static void ChangeIndex(int index1, int index2)
    {
        Frends.StartDialogStatic = index1;
        Frends.EndDialogStatic = index2;
        Frends.cheakStartDialog = true;
    }

    // Update is called once per frame
    void Update()
    {

        // This 4 unit radius must match the gizmo radius in OnDrawGizmosSelected.
        if (Physics2D.OverlapCircleAll(CheakPoint.position, 4f, PlayerMask).Length != 0)
        {
            if (cheakStartDialog == true)
            {
                DialogMenu.lines = FrendLines;
                DialogMenu.index = StartDialogStatic;
                DialogMenu.StartIndex = StartDialogStatic;
                DialogMenu.EndIndex = EndDialogStatic;
                cheakStartDialog = false;
            }
        }
    }
}
