/*
 * Main menu buttons: one loads the scene named Game, the other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainGameManager : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void ButtonStart()
    {
        SceneManager.LoadScene("Game");
    }

    public void ButtonQuit()
    {
        Application.Quit();
    }
}
