/*
 * Keeps one instance reachable through Instance. In Awake it finds the Main scene's loading,
 * no-internet and redirect modals by name, gives the redirect modal's Yes and No buttons their
 * listeners, and then hides all three. GameObject.Find sees only active objects, so the modals
 * must still be active when Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and hides the Main scene's modals for the other scripts, and plays the tap sound.
/// </summary>
public class UIHandler : MonoBehaviour
{
    public static UIHandler Instance;

    AudioSource source;
    AudioClip tapButtonAudio;

    GameObject loadingModal;
    GameObject noInternetModal;
    GameObject redirectModal;

    /// <summary>
    /// Read when Yes is tapped, not when the modal opens, so the latest ShowModalRedirect call
    /// wins.
    /// </summary>
    string redirectUrl;

    void Awake()
    {
        Instance = this;
        source = gameObject.AddComponent<AudioSource>();
        // A missing clip gives null, which PlaySFX still passes to PlayOneShot.
        tapButtonAudio = Resources.Load<AudioClip>("SFX/tap_button");

        loadingModal = GameObject.Find("ModalLoading");
        noInternetModal = GameObject.Find("ModalNoInternet");
        redirectModal = GameObject.Find("ModalRedirect");

        GameObject.Find("ModalRedirect/Window/btnYes").GetComponent<Button>().onClick.AddListener(() =>
        {
            Application.OpenURL(redirectUrl);
            redirectModal.SetActive(false);
        });
        GameObject.Find("ModalRedirect/Window/btnNo").GetComponent<Button>().onClick.AddListener(() => redirectModal.SetActive(false));

        ShowModalLoading(false);
        ShowModalNoInternet(false);
        redirectModal.SetActive(false);
    }

    public void ShowModalLoading(bool show)
    {
        loadingModal.SetActive(show);
    }

    public void ShowModalNoInternet(bool show)
    {
        noInternetModal.SetActive(show);
    }

    /// <summary>
    /// Asks before leaving the app: Yes opens the url, No only closes the modal.
    /// </summary>
    public void ShowModalRedirect(string url)
    {
        redirectUrl = url;
        redirectModal.SetActive(true);
    }

    public void HideConfirmAdultModal()
    {
        GameObject.Find("ConfirmModal").SetActive(false);
    }

    public void PlaySFX()
    {
        if (source.isPlaying)
        {
            source.Stop();
        }
        source.PlayOneShot(tapButtonAudio, 1);
    }
}
