/*
 * Awake publishes this object as Game.instance; ShowMenuButtons re-shows the menu's button group,
 * and LoadGameplay records the mode, adventure and level, then switches to the Gameplay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour
{
    public enum GameplayMode { ADVENTURE }

    public static Game instance;
    public Language language;
    public GameObject menuButtons;
    public GameplayMode gameplayMode;
    public int adventureID, levelID;

    void Awake()
    {
        instance = this;
    }

    public void ShowMenuButtons()
    {
        menuButtons.SetActive(true);
    }

    // The gameplay scene reads the mode, adventure and level kept here.
    public void LoadGameplay(GameplayMode mode, int adventureID, int levelID)
    {
        gameplayMode = mode;
        this.adventureID = adventureID;
        this.levelID = levelID;
        SceneManager.LoadScene("Gameplay");
    }
}
