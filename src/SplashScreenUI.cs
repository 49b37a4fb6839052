/*
 * Plays a timed splash sequence and then loads the Main scene. Both images start fully
 * transparent. The Loading coroutine then fades the swan in and out, does the same for the
 * princess, and calls LoadMainMenu. Analytics events record the time since level load on entry and
 * on exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;

public class SplashScreenUI : MonoBehaviour {

    public  FadeInOut fade;
    Image _princess, _swan;

    float t;

    private void Awake()
    {
        Input.multiTouchEnabled = true;
    }

    void Start()
    {
        
        // Random threshold in seconds that LoadMainMenu compares with Time.time.
        t = Random.Range(1.5f, 5.5f);
        Analytics.CustomEvent("LoadingGameIn", new Dictionary<string, object>
        {
            { "Timer", Time.timeSinceLevelLoad }
        });

        _swan = GameObject.Find("Swan").GetComponent<Image>();
        // A duration of 0 sets the alpha at once.
        _swan.CrossFadeAlpha(0.0f, 0.0f, false);

        _princess = GameObject.Find("Princess").GetComponent<Image>();
        _princess.CrossFadeAlpha(0.0f, 0.0f, false);

        StartCoroutine(Loading());
    }

    IEnumerator Loading()
    {
        // Timeline: swan fades in at 1 s and out at 5 s, the princess fades in at 8 s and out at
        // 12 s, and the scene loads at 15 s. A new CrossFadeAlpha replaces any fade still running.
        yield return new WaitForSeconds(1.0f);
        ShowSwan();
        yield return new WaitForSeconds(4.0f);
        HideSwan();
        yield return new WaitForSeconds(3.0f);
        ShowPrincess();
        yield return new WaitForSeconds(4.0f);
        HidePrincess();
        yield return new WaitForSeconds(3.0f);
        LoadMainMenu();

    }

    void ShowSwan()
    {
        _swan.CrossFadeAlpha(1.0f, 5.0f, false);
    }

    void HideSwan()
    {
        _swan.CrossFadeAlpha(0.0f, 5.0f, false);
    }

    void ShowPrincess()
    {
        _princess.CrossFadeAlpha(1.0f, 5.0f, false);
    }

    void HidePrincess()
    {
        _princess.CrossFadeAlpha(0.0f, 2.0f, false);
    }

    void LoadMainMenu()
    {
        PlayerPrefs.SetInt("toShowMovie", 0);
        SceneManager.LoadScene("Main");
        // At least 15 s of scaled time have passed by now and t is below 5.5, so the exit event is
        // sent.
        if (t < Time.time)
        {
            Analytics.CustomEvent("LoadingGameOut", new Dictionary<string, object>
                {
                    { "Timer", Time.timeSinceLevelLoad }
                });
        }
    }
}
