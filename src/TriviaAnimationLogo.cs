/*
 * While enabled, pulses two logo stars: enabling schedules AnimateStar every 15 seconds, which
 * scales the first star over 10 seconds and the second 20 seconds later, and disabling cancels the
 * repeat.
 */
using System.Collections;
using UnityEngine;

public class TriviaAnimationLogo : MonoBehaviour
{
    void Start()
    {
        
    }

    void AnimateStar()
    {
        iTween.ScaleFrom(GameObject.Find("TriviaUI/Logo/TriviaLogoStar"), new Vector3(1f, 1f, 1f), 10f);
        StartCoroutine(AnimateSecondStar());
    }

    IEnumerator AnimateSecondStar()
    {
        yield return new WaitForSeconds(20f);
        iTween.ScaleFrom(GameObject.Find("TriviaUI/Logo/TriviaLogoStar2"), new Vector3(1f, 1f, 1f), 10f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void OnEnable()
    {
        InvokeRepeating("AnimateStar", 0, 15);
    }
}
