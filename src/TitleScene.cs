/*
 * Runs the title menu. It disables Load Game when no save exists, and starts a new game from
 * freshly generated GameData or loads the saved data into SaveAndLoad, then loads the Main scene.
 * Escape or ExitGame quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleScene : MonoBehaviour
{
    void Awake()
    {
        if (!SaveAndLoad.HasSaveFile())
        {
            GameObject.Find("LoadGame_Button").GetComponent<Button>().interactable = false;
        }
    }

    public void NewGame()
    {
        GameData newData = new GameData();
        newData.Generate();
        SaveAndLoad.data = newData;
        SceneManager.LoadScene("Assets/Scenes/Main.unity", LoadSceneMode.Single);
    }

    public void Load_Scene()
    {
        SaveAndLoad.Load();
        SceneManager.LoadScene("Assets/Scenes/Main.unity", LoadSceneMode.Single);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ExitGame();
        }
    }
}
