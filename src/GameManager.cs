using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using NaughtyAttributes;


public class GameManager : MonoBehaviour
{
    [Header("Hierarchy References")]
    // Personagens que podem aparecer
    public CharacterController[] characters;

    [Space]
    public Transform enterPosition;
    public Transform idlePosition;
    public Transform exitPosition;

    [Space]
    public ScrollViewManager scrollViewManager;
    public GameObject tutorial;
    public DialogBox dialogBox;
    public GameObject confirmItemPopup;
    public GameObject gameOverPopup;
    public Text textRightCounter;
    public Text textWrongCounter;
    public Text textPointsMessage;


    [Header("Config")]
    // Itens que podem aparecer
    public Item[] items;

    [Space]
    // Configurações do quanto de itens e personagens estarão na jogada
    public int itemsPerGame = 5;
    public int charactersPerGame = 5;

    [Space]
    // Mínimo de pontos para passar para a proxima fase
    public int pointsToOneStar = 0;
    public int pointsToTwoStars = 0;
    public string zeroStarMessage = "none";
    public string oneStarMessage = "none";
    public string twoStarMessage = "none";

    [ReadOnly]
    [SerializeField] private int activeCharacterId = 0;
    [ReadOnly]
    [SerializeField] private int activeItemId = 0;

    // Pontuação
    [ReadOnly]
    [SerializeField] private int totalRight = 0;
    [ReadOnly]
    [SerializeField] private int  totalWrong = 0;

    // Personagens e itens dessa jogada
    private List<CharacterController> charactersInGame;
    private List<Item> itemsInGame;

    /// <summary>
    /// Keeps each item's id equal to its array index while editing in the inspector.
    /// </summary>
    void OnValidate()
    {
        for(int i = 0; i < items.Length; i++)
        {
            items[i].SetId(i);
        }
    }

    void Awake()
    {
        // Atribuir id para itens em inspector
        for(int i = 0; i < items.Length; i++)
        {
            items[i].SetId(i);
        }

        // Created here so the shuffles in Start have lists to add to.
        charactersInGame = new List<CharacterController>{};
        itemsInGame = new List<Item>{};

        dialogBox.DisplayText("", "");
    }


    void Start()
    {
        tutorial.SetActive(true);

        ShuffleItems();
        ShuffleCharacters();

        // The shelf gets every item in its own random order, independent of which items customers
        // will ask for.
        List<Item> itemsList = items.OfType<Item>().ToList();
        Item[] output = new Item[itemsList.Count];

        // Each draw removes the picked item, so every item lands on the shelf exactly once.
        for(int i = 0; i < output.Length; i++)
        {
            int rndInt = Random.Range(0, itemsList.Count);
            output[i] = itemsList[rndInt];
            itemsList.RemoveAt(rndInt);
        }

        scrollViewManager.SetupScrollView(output);
    }

    void Update()
    {
    }


    public void StartGame()
    {
        // The cursor stays locked while the customer walks in and is unlocked in
        // CharacterInIdlePosition.
        Cursor.lockState = CursorLockMode.Locked;
        charactersInGame[activeCharacterId].GoToIdlePosition(idlePosition.position);
    }

    private void ShuffleItems()
    {
        List<Item> itemsList = items.OfType<Item>().ToList();

        // itemsPerGame must not exceed items.Length, or this indexes an empty list.
        for(int i = 0; i < itemsPerGame; i++)
        {
            int rndInt = Random.Range(0, itemsList.Count);
            itemsInGame.Add(itemsList[rndInt]);
            itemsList.RemoveAt(rndInt);
        }
    }

    private void ShuffleCharacters()
    {
        List<CharacterController> charactersList = characters.OfType<CharacterController>().ToList();

        // charactersPerGame must not exceed characters.Length. Chosen characters are also moved to
        // the entrance.
        for(int i = 0; i < charactersPerGame; i++)
        {
            int rndInt = Random.Range(0, charactersList.Count);
            charactersInGame.Add(charactersList[rndInt]);
            charactersList[rndInt].SetPosition(enterPosition.position);
            charactersList.RemoveAt(rndInt);
        }
    }

    private void NextCharacter()
    {
        // The last customer leaving ends the game. The item and character indices advance
        // together, so itemsInGame needs at least charactersPerGame entries.
        if(activeCharacterId == charactersInGame.Count - 1)
        {
            GameOver();
        }
        else
        {
            activeCharacterId++;
            activeItemId++;

            charactersInGame[activeCharacterId].GoToIdlePosition(idlePosition.position);
        }
    }

    public void VerifyItem()
    {
        Cursor.lockState = CursorLockMode.Locked;

        // Se o item selecionado pelo jogador for o mesmo que o personagem pediu
        if(itemsInGame[activeItemId].GetId() == scrollViewManager.GetFocusedItemIndex())
        {
            totalRight ++;
        }
        else
        {
            totalWrong ++;
        }

        // Remove o item que o jogador pegou, já que não será mais necessário
        scrollViewManager.RemoveFocusedItem();
	    // Releases the lock that ItemFrame.OnClick set before the popup opened.
	    scrollViewManager.ToggleFocusedItemLock(false);

        // Retirar texto da caixa de diálogo
        dialogBox.DisplayText("", "");

        // Manda o personagem para fora da tela
        charactersInGame[activeCharacterId].GoToExitPosition(this.exitPosition.position);
    }

    public void ConfirmItemPopup()
    {
        confirmItemPopup.SetActive(true);
    }

    //Chamado assim que o personagem chega em sua posição final ( de frente )
    public void CharacterInIdlePosition()
    {
        dialogBox.DisplayText(charactersInGame[activeCharacterId].characterName, itemsInGame[activeItemId].GetRandomPhrase());
        Cursor.lockState = CursorLockMode.None;
    }


    //Chamado quando o personagem sai da frente das estantes
    public void CharacterInExitPosition()
    {
        NextCharacter();
    }

    private void GameOver()
    {
        gameOverPopup.SetActive(true);
        Cursor.lockState = CursorLockMode.None;

        textRightCounter.text = totalRight.ToString();
        textWrongCounter.text = totalWrong.ToString();

        // Example: with pointsToOneStar 3 and pointsToTwoStars 5, 2 right gives zero stars, 4
        // gives one and 5 gives two. With both left at 0, every result shows two stars.
        if(totalRight < pointsToOneStar)
        {
            //0 estrelas para passar de nivel
            textPointsMessage.text = zeroStarMessage;
        }
        else if(totalRight < pointsToTwoStars)
        {
            //1 estrela para passar de nivel
            textPointsMessage.text = oneStarMessage;
        }
        else
        {
            // 2 estrelas para passar de nivel
            textPointsMessage.text = twoStarMessage;
        }
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void BackToMain()
    {
        // "Main" must be a scene included in the build.
        SceneManager.LoadScene("Main");
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
    }

    public void UnpauseGame()
    {
        Time.timeScale = 1;
    }
}
