// The start: it plays the host's part that Unity plays for the game's scripts. It loads Main, then
// reads one command a line, calls what that command's button or pointer calls, runs one second of
// frames and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    // The frame under the pointer, where hover moved it.
    static ItemFrame pointed;

    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        SceneManager.LoadScene("Main");
        Console.WriteLine(Screen());
        while (!quit)
        {
            string line = Console.ReadLine();
            if (line == null)
            {
                Application.Quit();
            }
            else
            {
                Console.WriteLine(Step(line));
            }
        }
    }

    /// <summary>
    /// Plays one typed line, runs one second of frames (60) and returns what it said and the screen.
    /// </summary>
    public static string Step(string line)
    {
        string said = Play(line.Trim());
        for (int i = 0; i < 60; i++)
        {
            SceneManager.RunFrame(1f / 60);
        }
        return said + Screen();
    }

    /// <summary>
    /// A command whose button is not on screen, or that is unknown, calls nothing. While the cursor
    /// is locked, the pointer reaches nothing.
    /// </summary>
    static string Play(string command)
    {
        var menu = Object.FindObjectOfType<MainGameManager>();
        var game = Object.FindObjectOfType<GameManager>();
        var words = command.Split(' ', 2);
        bool pointer = game && Cursor.lockState != CursorLockMode.Locked;
        var shelf = Shelf(game);
        int.TryParse(words.ElementAtOrDefault(1), out int number);
        var frame = number >= 1 && number <= shelf.Length ? shelf[number - 1] : null;
        var buttons = new Dictionary<string, (bool shown, Action press)>
        {
            ["start"] = (menu != null, () => menu.ButtonStart()),
            ["quit"] = (menu != null, () => menu.ButtonQuit()),
            ["play"] = (game && game.tutorial.activeSelf, () =>
            {
                game.tutorial.SetActive(false);
                game.StartGame();
            }),
            ["hover"] = (pointer && frame, () =>
            {
                pointed = frame;
                frame.OnPointerEnter(null);
            }),
            ["click"] = (pointer && pointed, () => pointed.OnClick()),
            ["yes"] = (game && game.confirmItemPopup.activeSelf, () =>
            {
                game.confirmItemPopup.SetActive(false);
                game.VerifyItem();
            }),
            ["pause"] = (game != null, () => game.PauseGame()),
            ["resume"] = (game != null, () => game.UnpauseGame()),
            ["restart"] = (game && game.gameOverPopup.activeSelf, () => game.Restart()),
            ["menu"] = (game && game.gameOverPopup.activeSelf, () => game.BackToMain()),
        };
        if (command == "") return "";
        if (!buttons.TryGetValue(words[0], out var button)) return "unknown command: " + command + "\n";
        if (!button.shown) return "nothing on screen answers: " + command + "\n";
        button.press();
        return "";
    }

    public static ItemFrame[] Shelf(GameManager game)
    {
        return game ? game.scrollViewManager.content.GetComponentsInChildren<ItemFrame>() : new ItemFrame[0];
    }

    public static string Screen()
    {
        var kept = Object.FindObjectsOfType<DontDestroyOnLoad>().Select(k => k.gameObject.name);
        string screen = "[" + SceneManager.GetActiveScene().name + "] kept: " + string.Join(", ", kept)
            + "; cursor: " + Cursor.lockState + (Time.timeScale == 0 ? "; paused" : "") + "\n";
        var game = Object.FindObjectOfType<GameManager>();
        if (!game) return screen;
        screen += "dialog: " + game.dialogBox.textName.text + ": " + game.dialogBox.textPhrase.text + "\n";
        screen += "shelf:" + string.Concat(Shelf(game).Select((frame, i) =>
            " " + (i + 1) + "." + frame.itemImage.sprite.name + (frame.transform.localScale.x > 1 ? "*" : ""))) + "\n";
        var shown = new[] { game.tutorial, game.confirmItemPopup, game.gameOverPopup }.Where(g => g.activeSelf);
        screen += "shown: " + string.Join(", ", shown.Select(g => g.name)) + "\n";
        if (game.gameOverPopup.activeSelf)
        {
            screen += "right " + game.textRightCounter.text + ", wrong " + game.textWrongCounter.text
                + ": " + game.textPointsMessage.text + "\n";
        }
        return screen;
    }
}
