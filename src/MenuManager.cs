/*
 * Menu handlers: NewGame stores a level name in a static field, then opens the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Global {
    public static string levelName;
}

public class MenuManager : MonoBehaviour
{
    public string level;

    void Awake(){}
    void Start() {}
    
    public void NewGame(){
        level = "Mission 0";
        // This must be set before loading, because the Loading scene reads it.
        Global.levelName = level;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
    }

    public void Exit(){
        Application.Quit();
    }
}
