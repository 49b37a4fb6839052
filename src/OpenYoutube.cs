/*
 * Plays a video by id on a button click. ClickEvent checks connectivity, then shows a loading
 * modal and starts a delayed coroutine that requests a playable path and plays it full screen.
 * When the check fails, or the request returns no path, it shows the no-internet modal with a tap
 * sound.
 */
using UnityEngine;
using System.Collections;
using YoutubeUnity;

public class OpenYoutube : MonoBehaviour {

	public string videoId;
	public int videoQuality;
	public UnityEngine.UI.Button button;

	private RectTransform loadingPanel;

	// Use this for initialization
	void Start () {
		
	}

	public void ClickEvent(string videoId) {
		this.videoId = videoId;
		if(VideoUI.CheckForInternetConnection("http://list.storyapp.example")) {
			UIHandler.Instance.ShowModalLoading(true);
			PlayVideo();
		} else {
			UIHandler.Instance.ShowModalNoInternet(true);
			UIHandler.Instance.PlaySFX(); 
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void PlayVideo() {
		StartCoroutine(WaitBeforePlay());
	}

	/// <summary>
	/// The id is read from the field after the two-second wait, so the request uses the id from the
	/// most recent ClickEvent; a null or empty path is handled like a lost connection.
	/// </summary>
	IEnumerator WaitBeforePlay() {
		yield return new WaitForSeconds(2f);
		var path = YoutubeVideo.Instance.RequestVideo(videoId, videoQuality);
		UIHandler.Instance.ShowModalLoading(false);

		if(string.IsNullOrEmpty(path)) {
			UIHandler.Instance.ShowModalNoInternet(true);
			UIHandler.Instance.PlaySFX(); 
		}else {
			Handheld.PlayFullScreenMovie(path);
		}
	}

	IEnumerator WaitToPlay(){	

		if(!VideoUI.CheckForInternetConnection("http://list.storyapp.example")) {
			UIHandler.Instance.ShowModalLoading(false);
			UIHandler.Instance.ShowModalNoInternet(true);
		}

		var path = YoutubeVideo.Instance.RequestVideo(videoId, videoQuality);
		yield return path;
		UIHandler.Instance.ShowModalLoading(false);
		Handheld.PlayFullScreenMovie(path);
		
	}


}
