using UnityEngine;

public class UpdateDialog : MonoBehaviour
{
    public bool CheakPlayer = true;
    public bool CheakEnemy = true;
    public bool CheakPc = true;

    public Transform CheakPoint;
    public float CheckWidth = 3f;
    public float CheckHeight = 3f;


    public int StartIndex;
    public int EndIndex;

    public LayerMask PlayerMask;
    public GameObject[] Enemy;

    public bool Players = false;
    public bool Enemys = false;
    public bool Pc = false;

    float timeCheak;
    float startTimeCheak = 0.5f;
    bool Cheak1 = true;
    bool Cheak2 = true;
    bool Cheak3 = true;
    bool Cheak4 = true;
    bool Cheak5 = true;
    bool Cheak6 = true;
    bool Cheak7 = true;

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

            if (Players == true && Enemys == true && Pc == true)
            {
                if (Cheak1 == true && CheakPlayer == false && CheakEnemy == false && CheakPc == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    Cheak1 = false;
                    SpawnPortals();
                }
            }
            else if (Players == true && Enemys == true)
            {
                if (Cheak2 == true && CheakPlayer == false && CheakEnemy == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    Cheak2 = false;
                    SpawnPortals();
                }
            }
            else if (Players == true && Pc == true)
            {
                if (Cheak3 == true && CheakPlayer == false && CheakPc == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    Cheak3 = false;
                    SpawnPortals();
                }
            }
            else if (Enemys == true && Pc == true)
            {
                if (Cheak4 == true && CheakEnemy == false && CheakPc == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    Cheak4 = false;
                    SpawnPortals();
                }
            }
            else if (Players == true)
            {
                if (Cheak5 == true && CheakPlayer == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    Cheak5 = false;
                    SpawnPortals();
                }
            }
            else if (Enemys == true)
            {
                if (Cheak6 == true && CheakEnemy == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    Cheak6 = false;
                    SpawnPortals();
                }
            }
            else if (Pc == true)
            {
                if (Cheak7 == true && CheakPc == false)
                {
                    Frends.cheakStartDialog = true;
                    Frends.ChangeIndex(StartIndex, EndIndex);
                    Cheak7 = false;
                    SpawnPortals();
                }
            }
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
        if(PC.TruePassword == true)
        {
            if(CheakPc == true)
            {
                CheakPc = false;
            }
        }
    }
}
