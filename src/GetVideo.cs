/*
 * Plays a video full-screen at 480 or 720 quality. The public setters show a loading modal and
 * start a coroutine that waits two seconds, then resolves the id to a stream address and hands
 * that address to the handheld player. The 720 setter probes connectivity first and, if the probe
 * fails, shows the no-internet modal with a sound instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using YoutubeUnity;

public class GetVideo : MonoBehaviour
{
	public Button[] buttons;

	public void SetURL_480p(string url)
	{
        Debug.Log("INTERNET");
		UIHandler.Instance.ShowModalLoading(true);
		StartCoroutine(WaitBeforePlay(url, 480));
    }

    public void SetURL_720p(string url)
    {
		if (VideoUI.CheckForInternetConnection("http://list.moviestore.example"))
        {
			UIHandler.Instance.ShowModalLoading(true);
			StartCoroutine(WaitBeforePlay(url, 720));
		}
        else
        {
			UIHandler.Instance.ShowModalNoInternet(true);
			UIHandler.Instance.PlaySFX();
		}
    }

    IEnumerator WaitBeforePlay(string url, int quality)
    {
        yield return new WaitForSeconds(2);

        PlayVideo(url, quality);
    }

	void PlayVideo(string id, int quality)
	{
		string url = YoutubeVideo.Instance.RequestVideo(id, quality);

        UIHandler.Instance.ShowModalLoading(false);

        // A null or empty address from the request ends playback with the no-internet modal.
        if (string.IsNullOrEmpty(url))
        {
            UIHandler.Instance.ShowModalNoInternet(true);
            UIHandler.Instance.PlaySFX();
            return;
        }

		Handheld.PlayFullScreenMovie(url);
	}

	void SetEnabled(bool enable)
	{
		for (int i = 0; i < buttons.Length; i++)
        {
			if (enable)
				buttons[i].onClick.RemoveAllListeners();
			
			buttons[i].enabled = enable;
		}
	}
}
