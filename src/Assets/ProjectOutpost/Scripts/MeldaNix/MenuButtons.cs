/*
 * Handlers for menu buttons that start the level, return to the main menu or quit. Update copies
 * the loading flag into loadingtext every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuButtons : MonoBehaviour
{
    public Text loadingtext;
    public bool loading;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
        Scene currentScene = SceneManager.GetActiveScene();
        print("blah " + currentScene.name);
        if (loading)
        {
            loadingtext.text = "Loading...";
        }
        else
        {
            loadingtext.text = "";
        }
    }

    public void PlayGame()
    {
        // The loading flag stops repeated clicks from starting another load.
        if (!loading)
        {
            loading = true;
            StartCoroutine(LoadNewScene());
            SceneManager.LoadScene("LevelBlockout");
            // Restores normal time, which PlayerState.death sets to 0 when the player dies.
            Time.timeScale = 1;
        }
    }
    public void ToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void ExitGame()
    {
        Application.Quit();
    }

    IEnumerator LoadNewScene()
    {
        // WaitForSeconds uses scaled time, so this delay stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(3);
        AsyncOperation async = SceneManager.LoadSceneAsync("LevelBlockout");
        while (!async.isDone)
        { yield return null; }
    }
}
