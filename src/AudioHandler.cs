using UnityEngine;

/// <summary>
/// Keeps the mute setting in PlayerPrefs under "mute" and silences or restores the sound.
/// </summary>
public class AudioHandler : MonoBehaviour
{
    public bool ConvertToBool(string value)
    {
        return value == bool.TrueString;
    }

    public void SetMute(bool mute)
    {
        PlayerPrefs.SetString("mute", mute.ToString());
        AudioListener.volume = mute ? 0 : 1;
    }
}
