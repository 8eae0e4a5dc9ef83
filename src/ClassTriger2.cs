/*
 * Holds the shared enemy count and flag; entering its trigger clears the flag once the count is
 * zero.
 */
using UnityEngine;

public class ClassTriger2 : MonoBehaviour
{
   public static int CheckEnemy;
   public static bool check; 

   void OnTriggerEnter2D(Collider2D collision)
      {
          if (CheckEnemy == 0)
        {
            check = false;
        } 
      }
}
