using UnityEngine;

/// <summary>
/// Shows one of the trivia screen's canvases and hides the other.
/// </summary>
public class TriviaUIHandler : MonoBehaviour
{
    public static TriviaUIHandler Instance;

    GameObject mainGameUI;
    GameObject gameOverUI;

    void Awake()
    {
        Instance = this;
        mainGameUI = GameObject.Find("MainGameUI");
        gameOverUI = GameObject.Find("GameOverUI");
    }

    public void ShowCanvas(Enum.TriviaScreenUI canvas)
    {
        mainGameUI.SetActive(canvas == Enum.TriviaScreenUI.MainGameUI);
        gameOverUI.SetActive(canvas == Enum.TriviaScreenUI.GameOverUI);
    }
}
