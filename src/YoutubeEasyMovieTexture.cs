/*
 * On Start, resolves the configured video id or address at 480 quality and loads the result into
 * the attached MediaPlayerCtrl.
 */
using UnityEngine;
using YoutubeUnity;

public class YoutubeEasyMovieTexture : MonoBehaviour
{
    public string youtubeVideoIdOrUrl;

    void Start()
    {
        LoadYoutubeInTexture();
    }

    public void LoadYoutubeInTexture()
    {
        GetComponent<MediaPlayerCtrl>().Load(YoutubeVideo.Instance.RequestVideo(youtubeVideoIdOrUrl, 480));
    }
} 
