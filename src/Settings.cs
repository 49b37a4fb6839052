/*
 * Sets up a settings panel with a gear button and a pair of mute buttons. Start finds the audio
 * handler, the panel and gear animators and the mute buttons by name, then wires their clicks. A
 * mute button calls AudioHandler.SetMute and then ShowButton, which reads the "mute" preference
 * and shows whichever of the two buttons reverses the current state. The gear button flips the
 * "isHidden" animator bool on both the panel and the gear.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public Button btnSoundOff;
    public Button btnSoundOn;
    public Button btnSetting;

    private AudioHandler audioHandler;
    private Animator contentPanel;
    private Animator gear;
    private bool isHidden;

    void Start()
    {
        audioHandler = GameObject.Find("AudioHandler").GetComponent<AudioHandler>();
        contentPanel = GameObject.Find("Panel_Content").GetComponent<Animator>();
        gear = GameObject.Find("Img_Settings").GetComponent<Animator>();
        btnSoundOff = contentPanel.transform.FindChild("BtnMusicOff").GetComponent<Button>();
        btnSoundOn = contentPanel.transform.FindChild("BtnMusicOn").GetComponent<Button>();
        // GetComponentInParent also checks the panel object itself before its parents.
        btnSetting = contentPanel.GetComponentInParent<Button>();

        // Hidden up front; ShowButton at the end of Start sets the final visibility.
        btnSoundOn.gameObject.SetActive(false);

        if(btnSoundOn)
        {
            btnSoundOn.GetComponent<Button>().onClick.AddListener(() => OnSetMute(false));
        }

        if(btnSoundOff)
        {
            btnSoundOff.GetComponent<Button>().onClick.AddListener(() => OnSetMute(true));
        }

        if (btnSetting)
        {
            btnSetting.GetComponent<Button>().onClick.AddListener(() => ToggleMenu());
        }

        ShowButton();
    }

    private void AnimateButton()
    {
       if(contentPanel != null && gear != null)
        {
            // Reads the state from the panel's animator and writes its opposite to both animators,
            // so the gear follows the panel.
            isHidden = contentPanel.GetBool("isHidden");
            contentPanel.SetBool("isHidden", !isHidden);
            gear.SetBool("isHidden", !isHidden);
        }
    }

    private void ToggleMenu()
    {
        AnimateButton();
    }

    private void ShowButton()
    {
        bool mute = audioHandler.ConvertToBool(PlayerPrefs.GetString("mute"));

        if (btnSoundOn != null && btnSoundOff != null)
        {
            // When muted, only the "on" button shows, so the next press unmutes.
            if (mute)
            {
                btnSoundOff.gameObject.SetActive(false);
                btnSoundOn.gameObject.SetActive(true);
            }
            else
            {
                btnSoundOn.gameObject.SetActive(false);
                btnSoundOff.gameObject.SetActive(true);
            }
        }
        
    }

    void OnSetMute(bool value)
    {
        audioHandler.SetMute(value);
        // Re-reads the preference instead of trusting value, so the buttons match whatever
        // AudioHandler stored.
        ShowButton();
    }
}
