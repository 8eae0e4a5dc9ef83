/*
 * End screen that shows the system cursor and returns to scene 0 on request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Final : MonoBehaviour {
    private void Start() {
        Cursor.visible = true;
    }
    public void ExitToMenu(){
        SceneManager.LoadScene(0);
    }
}
