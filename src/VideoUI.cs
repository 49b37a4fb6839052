/*
 * Manages a purchase modal that offers store links. SetURL sorts incoming strings into the iTunes
 * or Amazon slot by their text, and CheckURL hides or repositions the store icons when a slot
 * holds a no-link marker. OnOpenURL rebinds the icon buttons so each click logs an analytics
 * event, opens its link if a probe request succeeds, then hides the modal and steps the modal
 * manager back. CheckForInternetConnection is the shared probe, also used by ShowWeb and by
 * GetVideo.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class VideoUI : MonoBehaviour
{
    public ModalManager _modal;

    Button btniTunes, btnAmazon;

    GameObject market;

    string ITUNES, AMAZON, sStore;

    GameObject iTunesIcon, amazonIcon;

    // Use this for initialization
    void Start()
    {
    }

    public void SetURL(string url)
    {
        // Checks are case-sensitive and run in order, so "iTunes - No link" lacks lowercase
        // "itunes" and falls through to its own branch; a string matching none leaves both slots
        // unchanged.
        if (url.Contains("itunes"))
            ITUNES = url;
        else if (url.Contains("amazon"))
            AMAZON = url;
        else if (url.Contains("iTunes - No link"))
            ITUNES = url;
        else if (url.Contains("Amazon - No link"))
            AMAZON = url;
    }

    public void OnClickYes()
    {
        _modal.NextScreen();
    }

    public void CheckURL()
    {
        iTunesIcon = GameObject.Find("ConfirmModal/Panel/ScrollPanel/Market/iTunes");
        amazonIcon = GameObject.Find("ConfirmModal/Panel/ScrollPanel/Market/Amazon");

        // With no iTunes link, the Amazon icon takes the top position the iTunes icon would
        // otherwise occupy.
        if (ITUNES == "iTunes - No link")
        {
            iTunesIcon.SetActive(false);
            amazonIcon.transform.localPosition = new Vector3(-262, 186, 0);
        }
        else
        {
            iTunesIcon.SetActive(true);
            iTunesIcon.transform.localPosition = new Vector3(-262, 186, 0);
            amazonIcon.transform.localPosition = new Vector3(-268, -129, 0);
        }

        if (AMAZON == "Amazon - No link")
            amazonIcon.SetActive(false);
        else
            amazonIcon.SetActive(true);
    }

    public void OnOpenURL()
    {
        market = GameObject.Find("ConfirmModal");

        btniTunes = GameObject.Find("ConfirmModal/Panel/ScrollPanel/Market/iTunes").GetComponent<Button>();
        btnAmazon = GameObject.Find("ConfirmModal/Panel/ScrollPanel/Market/Amazon").GetComponent<Button>();

        // Clearing listeners first keeps repeated calls from stacking duplicate handlers on each
        // button.
        btniTunes.onClick.RemoveAllListeners();
        btnAmazon.onClick.RemoveAllListeners();

        btniTunes.onClick.AddListener(() =>
        {
            sStore = "iTunes";
            var eventName = "Buy iTunes";

            var eventParams = new System.Collections.Generic.Dictionary<string, object> {
                    { "Home Store", sStore },
                };
            Analytics.CustomEvent(eventName, eventParams);

            if (!ITUNES.Contains("://"))
                ITUNES = "https://" + ITUNES;
            if (CheckForInternetConnection("http://list.moviestore.example"))
                Application.OpenURL(ITUNES);
            else
                UIHandler.Instance.ShowModalNoInternet(true);

            market.SetActive(false);
            this._modal.PreviousScreen();
        });
        btnAmazon.onClick.AddListener(() =>
        {
            sStore = "Amazon";
            var eventName = "Buy Amazon";

            var eventParams = new System.Collections.Generic.Dictionary<string, object> {
                    { "Home Store", sStore },
                };
            Analytics.CustomEvent(eventName, eventParams);

            if (CheckForInternetConnection("http://list.moviestore.example"))
                Application.OpenURL(AMAZON);
            else
                UIHandler.Instance.ShowModalNoInternet(true);
            
            market.SetActive(false);
            this._modal.PreviousScreen();
        });
    }

    public void ShowWeb(string url)
    {
        if (CheckForInternetConnection("http://list.moviestore.example"))
            Application.OpenURL(url);
        else
            UIHandler.Instance.ShowModalNoInternet(true);
    }

    public static bool CheckForInternetConnection(string url)
    {
        // Any exception returns false; a successful open of the response stream counts as
        // connected, and the stream is disposed unread.
        try
        {
            using (var client = new System.Net.WebClient())
            {
                using (client.OpenRead(url))
                {
                    return true;
                }
            }
        }
        catch
        {
            return false;
        }
    }
}
