/*
 * Death-screen buttons. Continue sets lives to 3, restores both ammo counters to their start
 * values, clears the ClassTriger2 counters and reloads the scene whose build index is stored in
 * PlayerController.Num_scene. Exit returns to scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class DeadMenu : MonoBehaviour
{
    private void Start()
    {
        Cursor.visible = true;
    }
    public void Continue()
    {
        PlayerController.Lives = 3;
        Shooting.Ammo = Shooting.startAmmo;
        Shooting.AllAmmo = Shooting.StartAllAmmo;
        SceneManager.LoadScene(PlayerController.Num_scene);
        ClassTriger2.CheckEnemy = 0;
        ClassTriger2.check = false;
    }
    public void Exit()
    {
        SceneManager.LoadScene(0);
        Time.timeScale = 1.0f;
    }
}
