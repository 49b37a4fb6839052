/*
 * Drives trivia screens through the TriviaUIHandler singleton cached at Start, maps button names
 * to canvases, toggles the crown object found by name and clears the stored earned score.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TriviaUI : MonoBehaviour
{
    private TriviaUIHandler _uiHandler;

    [HideInInspector] public GameObject crown;

    [HideInInspector] public Text _timer;

    void Start()
    {
        _uiHandler = TriviaUIHandler.Instance;
        crown = GameObject.Find("Crown");
    }

    public void ShowScreen(string button)
    {
        Enum.TriviaScreenUI canvas = Enum.TriviaScreenUI.MainGameUI;

        // Any name other than "GameOver", including unknown ones, shows the main game canvas.
        switch (button)
        {
            case "Play": canvas = Enum.TriviaScreenUI.MainGameUI; break;
            case "GameOver": canvas = Enum.TriviaScreenUI.GameOverUI; break;
        }

        _uiHandler.ShowCanvas(canvas);
    }

    public void ShowCrown(bool show)
    {
        crown.SetActive(show);
    }

    public void ResetScore()
    {
        PlayerPrefs.SetInt("earned_score", 0);
    }
}
