using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The jobs, played through the start's scenes and commands and the stand-in's frames.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The phrase that an item with no phrases gives. Frame matches it only to such an item, here
    /// the one stocked without phrases.
    /// </summary>
    const string Placeholder = "Nenhuma frase seu animal!!!!!";

    public JobTests()
    {
        // A previous test may end paused or with the cursor locked. Without this reset, frames
        // would not advance or the pointer commands would reach nothing.
        Time.timeScale = 1;
        Cursor.lockState = CursorLockMode.None;
        Scenes.Register();
        SceneManager.LoadScene("Main");
    }

    static GameManager Game => Object.FindObjectOfType<GameManager>();

    static ItemFrame[] Shelf => Program.Shelf(Game);

    /// <summary>
    /// An empty command calls nothing, but Step still runs its 60 frames, so each count is one
    /// second of game time.
    /// </summary>
    static void Wait(int seconds)
    {
        for (int i = 0; i < seconds; i++)
        {
            Program.Step("");
        }
    }

    /// <summary>
    /// The shelf number of the item that the customer's phrase asks for, or of another one.
    /// </summary>
    static int Frame(bool asked)
    {
        string phrase = Game.dialogBox.textPhrase.text;
        // Single throws if no item, or more than one item, owns the phrase. The placeholder only
        // matches an item whose phrases are empty.
        var item = Game.items.Single(i => i.phrases.Contains(phrase) || i.phrases.Length == 0 && phrase == Placeholder);
        // With asked false, this picks the first frame whose id differs. FindIndex gives -1 when
        // nothing matches, so the result 0 makes Play find no frame.
        return Array.FindIndex(Shelf, frame => (frame.GetId() == item.GetId()) == asked) + 1;
    }

    /// <summary>
    /// Plays a game of three customers from the tutorial, the first ones served right.
    /// </summary>
    static void PlayGame(int right)
    {
        Program.Step("play");
        // One second lets the first customer arrive and free the cursor before the first hover.
        Wait(1);
        for (int customer = 0; customer < Game.charactersPerGame; customer++)
        {
            // With right 1, the first customer is served the item asked for and the other two get
            // other items.
            Program.Step("hover " + Frame(customer < right));
            Program.Step("click");
            Program.Step("yes");
            // Three seconds cover the served customer leaving and the next one arriving.
            Wait(3);
        }
    }

    [Fact]
    public void StartSetsUpTheGameAndQuitQuits()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Program.Step("quit");
        // Unsubscribing keeps this flag from being set again by later tests, since the event is
        // static.
        Application.quitting -= onQuit;
        Assert.True(quit);

        Program.Step("start");

        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.True(Game.tutorial.activeSelf);
        Assert.Equal("", Game.dialogBox.textName.text + Game.dialogBox.textPhrase.text);
        Assert.Equal(Game.items.Select(i => i.sprite.name).OrderBy(n => n), Shelf.Select(f => f.itemImage.sprite.name).OrderBy(n => n));
        Assert.All(Shelf, frame => Assert.Equal(Array.FindIndex(Game.items, i => i.sprite == frame.itemImage.sprite), frame.GetId()));
    }

    [Fact]
    public void PlayBringsTheFirstCustomerWhoAsksForAnItem()
    {
        Program.Step("start");
        Program.Step("play");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Right after play the cursor is locked, so the pointer commands are refused.
        Assert.StartsWith("nothing on screen answers", Program.Step("hover 1"));

        Assert.Contains(Game.dialogBox.textName.text, Game.characters.Select(c => c.characterName));
        Assert.Contains(Game.dialogBox.textPhrase.text, Game.items.SelectMany(i => i.phrases).Append(Placeholder));
        // The hover step's 60 frames brought the customer in, and that unlocked the cursor.
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void HoverEnlargesOneFrameUntilFocusIsLocked()
    {
        Program.Step("start");
        Program.Step("play");
        Wait(1);

        Program.Step("hover 1");
        Program.Step("hover 2");
        Assert.Equal(new[] { 1f, 1.1f, 1f }, Shelf.Take(3).Select(f => f.transform.localScale.x));

        Program.Step("click");
        Program.Step("hover 3");
        // After the click, hovering frame 3 changes no scale.
        Assert.Equal(new[] { 1f, 1.1f, 1f }, Shelf.Take(3).Select(f => f.transform.localScale.x));
    }

    [Fact]
    public void ConfirmedItemLeavesAndTheNextCustomerAsks()
    {
        Program.Step("start");
        Program.Step("play");
        Wait(1);
        string first = Game.dialogBox.textName.text;

        Program.Step("hover " + Frame(true));
        Program.Step("click");
        Assert.True(Game.confirmItemPopup.activeSelf);
        Program.Step("yes");

        // The confirmed item's frame leaves the shelf, so one fewer frame remains.
        Assert.Equal(Game.items.Length - 1, Shelf.Length);
        Assert.Equal("", Game.dialogBox.textName.text + Game.dialogBox.textPhrase.text);
        Wait(3);
        Assert.NotEqual(first, Game.dialogBox.textName.text);
        Assert.True(Frame(true) > 0);
    }

    [Fact]
    public void PauseHaltsTheWalkingCustomerUntilResume()
    {
        Program.Step("start");
        Program.Step("play");
        Program.Step("pause");
        // With the game paused, the frames add nothing to the level clock, so no customer reaches
        // the counter.
        Wait(3);
        Assert.Equal("", Game.dialogBox.textName.text);

        Program.Step("resume");
        // One step after resume is enough for the customer to arrive.
        Assert.NotEqual("", Game.dialogBox.textName.text);
    }

    [Theory]
    [InlineData(0, "Nenhuma estrela. Tente de novo!")]
    [InlineData(1, "Uma estrela!")]
    [InlineData(3, "Duas estrelas!")]
    public void GameOverShowsTheCountsAndTheStarMessage(int right, string message)
    {
        Program.Step("start");
        PlayGame(right);

        Assert.True(Game.gameOverPopup.activeSelf);
        Assert.Equal(right.ToString(), Game.textRightCounter.text);
        // With right 1 and three customers, the counters read "1" and "2" and the message is "Uma
        // estrela!".
        Assert.Equal((Game.charactersPerGame - right).ToString(), Game.textWrongCounter.text);
        Assert.Equal(message, Game.textPointsMessage.text);
    }

    [Fact]
    public void RestartGivesAFreshGameAndMenuGivesMainWithTheMusicKept()
    {
        var music = Object.FindObjectOfType<DontDestroyOnLoad>();
        Program.Step("start");
        PlayGame(3);
        var played = Game;

        Program.Step("restart");
        // Restart reloads the scene, so the old manager is destroyed and converts to false.
        Assert.False(played);
        Assert.True(Game.tutorial.activeSelf);
        Assert.Equal(Game.items.Length, Shelf.Length);

        PlayGame(3);
        Program.Step("menu");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.NotNull(Object.FindObjectOfType<MainGameManager>());
        // The music object was found before start. It is still alive after two scene loads.
        Assert.True(music);
    }
}
