/*
 * Handles J to toggle the journal panel and Escape to toggle a pause panel. Pausing only disables
 * the PlayerMovement component found in the scene; it does not stop time. The save buttons call
 * SaveAndLoad.Save, and save-and-exit then loads TitleScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIPause : MonoBehaviour
{
    GameObject pausePanel;
    GameObject journalPanel;
    bool paused;
    bool on = false;

    private void Awake()
    {
        // Transform.Find reaches inactive children, which GameObject.Find skips, so the panels can
        // start hidden; only Canvas itself must be active.
        pausePanel = GameObject.Find("Canvas").transform.Find("PausePanel").gameObject;
        journalPanel = GameObject.Find("Canvas").transform.Find("JournalPanel").gameObject;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            // The on field records what this script last set, not the panel's real state.
            if (on)
            {
                on = false;
                journalPanel.SetActive(false);
                
            }
            else
            {
                on = true;
                journalPanel.SetActive(true);
            }
        }
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(paused)
                Unpause();
            else
                Pause();
        }
    }

    void Pause()
    {
        paused = true;
        pausePanel.SetActive(true);
        FindObjectOfType<PlayerMovement>().enabled = false;
    }

    void Unpause()
    {
        paused = false;
        pausePanel.SetActive(false);
        FindObjectOfType<PlayerMovement>().enabled = true;
    }

    public void OnResume()
    {
        Unpause();
    }

    public void OnSave()
    {
        SaveAndLoad.Save();
    }

    public void OnSaveExit()
    {
        SaveAndLoad.Save();
        SceneManager.LoadScene("TitleScene");
    }

    
}
