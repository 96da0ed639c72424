// The start's scenes. Unity loads "Main" and "Game" from scene files, which are not written here:
// they are built in code through the stand-in's scene table, with the objects and field values
// that a scene file would hold. The sprites and sounds are blank placeholders named after the item.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameEventListener;

public static class Scenes
{
    public static void Register()
    {
        // LoadScene looks the builder up by name. Register must run before the first load, and
        // assigning by key lets each test call it again without error.
        SceneManager.scenes["Main"] = BuildMain;
        SceneManager.scenes["Game"] = BuildGame;
    }

    static void BuildMain()
    {
        new GameObject("MainGameManager").AddComponent<MainGameManager>();
        // Program.Screen lists objects carrying this component as kept. JobTests expects this one
        // to survive the return to Main.
        new GameObject("Music").AddComponent<DontDestroyOnLoad>();
    }

    static void BuildGame()
    {
        var shelf = new GameObject("ScrollView").AddComponent<ScrollViewManager>();
        // Program.Shelf reads the shelf from the children of this content transform.
        shelf.content = Child<RectTransform>("Content", shelf.transform);
        // The prefab is itself a live root object of the scene and is woken with it. The shelf
        // leaves it out only because Program.Shelf reads content's children.
        shelf.itemFramePrefab = ItemFramePrefab();

        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.scrollViewManager = shelf;
        // Three marks on the x axis, 15 apart.
        manager.enterPosition = Position("EnterPosition", 0);
        manager.idlePosition = Position("IdlePosition", 15);
        manager.exitPosition = Position("ExitPosition", 30);

        // All characters share one event for each position. The single listener therefore answers
        // any character's arrival with the same manager method.
        var inIdlePosition = ScriptableObject.CreateInstance<GameEvent>();
        var inExitPosition = ScriptableObject.CreateInstance<GameEvent>();
        manager.characters = new[] { "Ana", "Bruno", "Carla", "Davi" }.Select(name =>
        {
            var character = new GameObject(name).AddComponent<CharacterController>();
            character.characterName = name;
            character.inIdlePosition = inIdlePosition;
            character.inExitPosition = inExitPosition;
            return character;
        }).ToArray();
        // Four characters are built, but a game uses three. PlayGame serves exactly this many
        // customers.
        manager.charactersPerGame = 3;

        var listener = new GameObject("GameEventListener").AddComponent<GameEventListener.GameEventListener>();
        // The private array is set before LoadScene wakes the scene's new roots, so it is already
        // in place when the listener wakes.
        typeof(GameEventListener.GameEventListener).GetField("listeners", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(listener, new[] { Entry(inIdlePosition, manager.CharacterInIdlePosition), Entry(inExitPosition, manager.CharacterInExitPosition) });

        manager.dialogBox = new GameObject("DialogBox").AddComponent<DialogBox>();
        manager.dialogBox.textName = Child<Text>("Name", manager.dialogBox.transform);
        manager.dialogBox.textPhrase = Child<Text>("Phrase", manager.dialogBox.transform);
        // These start inactive. Program offers "play", "yes", "restart" and "menu" only while the
        // matching object is active.
        manager.tutorial = Hidden("Tutorial");
        manager.confirmItemPopup = Hidden("ConfirmItemPopup");
        manager.gameOverPopup = Hidden("GameOverPopup");
        manager.textRightCounter = Child<Text>("Right", manager.gameOverPopup.transform);
        manager.textWrongCounter = Child<Text>("Wrong", manager.gameOverPopup.transform);
        manager.textPointsMessage = Child<Text>("Points", manager.gameOverPopup.transform);

        // Alicate has no phrases, so it gives the placeholder phrase.
        manager.items = new[]
        {
            Stock("Martelo", "Preciso pregar um quadro na parede.", "Algo para bater uns pregos?"),
            Stock("Serrote", "Vou cortar umas tábuas ao meio."),
            Stock("Pregos", "Faltam pregos para a cerca.", "Quero uma caixa de pregos."),
            Stock("Trena", "Preciso medir a sala toda."),
            Stock("Chave de fenda", "Tenho um parafuso frouxo na porta."),
            Stock("Alicate"),
        };
        manager.itemsPerGame = 4;
        manager.pointsToOneStar = 1;
        // With these thresholds, 0 right gives the zero-star message, 1 gives one star and 3 gives
        // two, as the JobTests theory expects.
        manager.pointsToTwoStars = 3;
        manager.zeroStarMessage = "Nenhuma estrela. Tente de novo!";
        manager.oneStarMessage = "Uma estrela!";
        manager.twoStarMessage = "Duas estrelas!";
    }

    static GameObject ItemFramePrefab()
    {
        var frame = new GameObject("ItemFrame").AddComponent<ItemFrame>();
        // The AudioSource sits on the frame object, next to the ItemFrame.
        frame.gameObject.AddComponent<AudioSource>();
        frame.itemImage = Child<Image>("ItemImage", frame.transform);
        frame.rulerImage = Child<Image>("RulerImage", frame.transform);
        frame.icon1Image = Child<Image>("Icon1Image", frame.transform);
        frame.icon2Image = Child<Image>("Icon2Image", frame.transform);
        return frame.gameObject;
    }

    /// <summary>
    /// The new() constraint is needed because AddComponent requires it.
    /// </summary>
    static T Child<T>(string name, Transform parent) where T : Component, new()
    {
        var child = new GameObject(name).AddComponent<T>();
        child.transform.parent = parent;
        return child;
    }

    static Transform Position(string name, float x)
    {
        var position = new GameObject(name).transform;
        position.position = new Vector3(x, 0, 0);
        return position;
    }

    static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// Wraps the manager method in a UnityEvent, the form a listener entry holds.
    /// </summary>
    static Listener Entry(GameEvent gameEvent, UnityAction response)
    {
        var entry = new Listener { Event = gameEvent, Response = new UnityEvent() };
        entry.Response.AddListener(response);
        return entry;
    }

    static Item Stock(string name, params string[] phrases)
    {
        // Every sprite and the sound carry the item's name, so the screen and the sound lines show
        // the name. Each call makes new sprites, which lets the tests match a frame to its item by
        // reference.
        return new Item
        {
            name = name,
            sprite = new Sprite { name = name },
            rulerSprite = new Sprite { name = name },
            iconOneSprite = new Sprite { name = name },
            iconTwoSprite = new Sprite { name = name },
            sound = new AudioClip { name = name },
            phrases = phrases
        };
    }
}
