using UnityEngine;

/// <summary>
/// Steps through a modal's screens: only the current one is shown.
/// </summary>
public class ModalManager : MonoBehaviour
{
    public GameObject[] screens;

    private int current;

    public void NextScreen()
    {
        ShowScreen(current + 1);
    }

    public void PreviousScreen()
    {
        ShowScreen(current - 1);
    }

    void ShowScreen(int index)
    {
        screens[current].SetActive(false);
        current = index;
        screens[current].SetActive(true);
    }
}
