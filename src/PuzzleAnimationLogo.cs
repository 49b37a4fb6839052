/*
 * Pulses two logo stars while enabled: OnEnable calls AnimateStar at once and then every 15
 * seconds, each call scaling the first star over 10 seconds and, 20 seconds later, the second;
 * OnDisable cancels the repeats.
 */
using UnityEngine;
using System.Collections;

public class PuzzleAnimationLogo : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	void AnimateStar() {
		iTween.ScaleFrom(GameObject.Find("PuzzleGameUI/Logo/PuzzleLogoStar"), new Vector3(1f, 1f, 1f), 10);
		StartCoroutine(AnimateSecondStar());
	}

	IEnumerator AnimateSecondStar() {
		yield return new WaitForSeconds(20.0f);
		iTween.ScaleFrom(GameObject.Find("PuzzleGameUI/Logo/PuzzleLogoStar2"), new Vector3(1f, 1f, 1f), 10);
	}
	// Update is called once per frame
	void Update () {
	
	}

	void OnDisable() {
		CancelInvoke();
	}

	void OnEnable() {
		InvokeRepeating("AnimateStar", 0.0F, 15);
	}
}
