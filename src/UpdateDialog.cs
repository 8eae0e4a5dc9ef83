/*
 * Starts a dialog range and opens a portal once chosen conditions are met. The conditions are: the
 * player has entered a box area, no active objects tagged "Enemy" remain, and the PC password is
 * solved. The Players, Enemys and Pc switches select which conditions apply. Every 0.5 s the
 * selected checks run, and each latches its Cheak flag to false when met. When all selected flags
 * are false, Frends.cheakStartDialog is set, StartIndex and EndIndex go to Frends.ChangeIndex, and
 * PortalPoint is activated.
 */
using UnityEngine;

public class UpdateDialog : MonoBehaviour
{
    /// <summary>
    /// True means the condition is not yet met; the check methods only ever set these to false.
    /// </summary>
    public bool CheakPlayer = true;
    public bool CheakEnemy = true;
    public bool CheakPc = true;

    public Transform CheakPoint;
    public float CheckWidth = 3f;
    public float CheckHeight = 3f;


    /// <summary>
    /// Range handed to Frends.ChangeIndex when the conditions are met.
    /// </summary>
    public int StartIndex;
    public int EndIndex;

    public LayerMask PlayerMask;
    public GameObject[] Enemy;

    public bool Players = false;
    public bool Enemys = false;
    public bool Pc = false;

    float timeCheak;
    float startTimeCheak = 0.5f;
    /// <summary>
    /// One latch per combination of switches, so each combination fires the dialog and portal at
    /// most once.
    /// </summary>
    bool ArmedAll = true;
    bool ArmedPlayersEnemys = true;
    bool ArmedPlayersPc = true;
    bool ArmedEnemysPc = true;
    bool ArmedPlayers = true;
    bool ArmedEnemys = true;
    bool ArmedPc = true;

    public GameObject PortalPoint;

    void Update()
    {
        if (timeCheak <= 0)
        {
            if (Players == true)
            {
                CheakPlayers();
            }
            if (Enemys == true)
            {
                CheakEnemys();
            }
            if (Pc == true)
            {
                CheakPC();
            }

            // The first matching combination wins. For example, Players and Pc on with Enemys off
            // takes the Players+Pc branch and ignores CheakEnemy.
            if (Players == true && Enemys == true && Pc == true)
            {
                if (ArmedAll == true && CheakPlayer == false && CheakEnemy == false && CheakPc == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    ArmedAll = false;
                    SpawnPortals();
                }
            }
            else if (Players == true && Enemys == true)
            {
                if (ArmedPlayersEnemys == true && CheakPlayer == false && CheakEnemy == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    ArmedPlayersEnemys = false;
                    SpawnPortals();
                }
            }
            else if (Players == true && Pc == true)
            {
                if (ArmedPlayersPc == true && CheakPlayer == false && CheakPc == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    ArmedPlayersPc = false;
                    SpawnPortals();
                }
            }
            else if (Enemys == true && Pc == true)
            {
                if (ArmedEnemysPc == true && CheakEnemy == false && CheakPc == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    ArmedEnemysPc = false;
                    SpawnPortals();
                }
            }
            else if (Players == true)
            {
                if (ArmedPlayers == true && CheakPlayer == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    ArmedPlayers = false;
                    SpawnPortals();
                }
            }
            else if (Enemys == true)
            {
                if (ArmedEnemys == true && CheakEnemy == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    ArmedEnemys = false;
                    SpawnPortals();
                }
            }
            else if (Pc == true)
            {
                if (ArmedPc == true && CheakPc == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    ArmedPc = false;
                    SpawnPortals();
                }
            }
            // The checks repeat every startTimeCheak (0.5 s) rather than every frame.
            timeCheak = startTimeCheak;
        }
        else
        {
            timeCheak -= Time.deltaTime;
        }


        
       

        }

    public void SpawnPortals()
    {
        PortalPoint.SetActive(true);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(CheakPoint.position, new Vector2(CheckWidth, CheckHeight));
    }

    public void CheakPlayers()
    {
        // Any collider on PlayerMask inside the box counts, and the result stays latched after the
        // player leaves.
        Collider2D[] Player = Physics2D.OverlapBoxAll(CheakPoint.position, new Vector2(CheckWidth, CheckHeight), 0,PlayerMask);
        if(Player.Length != 0)
        {
            if(CheakPlayer == true)
            {
                CheakPlayer = false;
            }
        }
    }
    public void CheakEnemys()
    {
        // Counts active "Enemy" objects in the whole scene, not only inside the box.
        Enemy = GameObject.FindGameObjectsWithTag("Enemy");
        if(Enemy.Length == 0)
        {
            if(CheakEnemy == true)
            {
                CheakEnemy = false;
            }
        }
    }
    public void CheakPC()
    {
        // Latched once PC.TruePassword becomes true.
        if(PC.TruePassword == true)
        {
            if(CheakPc == true)
            {
                CheakPc = false;
            }
        }
    }
}
