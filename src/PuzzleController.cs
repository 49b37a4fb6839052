/*
 * Sets up the puzzle scene's header and close-confirmation UI at Start by finding the modals,
 * buttons and confetti by name, hiding them and wiring the buttons. The close button opens the
 * confirmation and No closes it. Yes shows the loading modal, waits 1.5 seconds, stores 2 under
 * "toShowScreen" and loads the "Main" scene. Each click plays a tap sound through PlaySFX.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

[RequireComponent (typeof (AudioSource))]
public class PuzzleController : MonoBehaviour {

	AudioSource source;
	AudioClip tapButtonAudio;

	//Main UI Header
	Button closeButton;

	Button noButton;
	Button yesButton;

	Canvas closeModal;
	Canvas loadingModal;
	Canvas mainGameModal;

	GameObject confettiParticle;

	RectTransform container;
	int pageCount;


	// Use this for initialization
	void Start () {
	
		SetUI();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetUI(){
		source = gameObject.AddComponent<AudioSource>();

		// GameObject.Find returns only active objects, so these modals must be active in the scene
		// when Start runs; they are hidden right after.
		closeModal = GameObject.Find("ModalUI").GetComponent<Canvas>();
		loadingModal = GameObject.Find("ModalLoading").GetComponent<Canvas>();
		mainGameModal = GameObject.Find("MainGameUI").GetComponent<Canvas>();

		confettiParticle = GameObject.Find("Confetti - Star PS");

		closeButton = GameObject.Find("Panel/btnClose").GetComponent<Button>();

		noButton = GameObject.Find("ModalUI/Window/btnNo").GetComponent<Button>();
		yesButton = GameObject.Find("ModalUI/Window/btnYes").GetComponent<Button>();
		
		tapButtonAudio = Resources.Load<AudioClip> ("SFX/tap_button");

		ShowModal(closeModal, false);
		ShowModal(loadingModal, false);
		ShowModal(confettiParticle, false);

		closeButton.onClick.AddListener(()=>{
			ShowModal(closeModal, true);
			PlaySFX(tapButtonAudio);
		});

		noButton.onClick.AddListener(()=>{
			ShowModal(closeModal, false);
			PlaySFX(tapButtonAudio);
		});

		yesButton.onClick.AddListener(()=>{
			OnLoadPlaytime();
			PlaySFX(tapButtonAudio);
		});
	}

	void ShowModal(GameObject obj, bool show){
		obj.SetActive(show);
	}

	void ShowModal(Canvas obj, bool show){
		obj.gameObject.SetActive(show);
	}

	void OnLoadPlaytime() {
		StartCoroutine (WaitBeforeExit ());
	}

	IEnumerator WaitBeforeExit() {
		ShowModal(loadingModal, true);
		yield return new WaitForSeconds(1.5f);
		// Written before LoadScene, so the value is already in PlayerPrefs when the next scene
		// starts.
		PlayerPrefs.SetInt("toShowScreen", 2);
	 	SceneManager.LoadScene("Main");
	}

	void PlaySFX(AudioClip clip){
		// Stopping first cuts off a sound still playing on this source, so rapid taps do not
		// overlap.
		if( source.isPlaying ){
			source.Stop();
		}
		source.PlayOneShot(clip, 1);
	}
	

}
