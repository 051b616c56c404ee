/*
 * Plays an intro video with its sound, restores saved settings from PlayerPrefs, then loads the
 * scene named "Game" plus the saved table number once playback ends. The static allchecks flag,
 * set only after settings load and a one-second wait, gates that scene change.
 */
using System;
using UnityEngine;

[Serializable]
public class StartupScreen : MonoBehaviour {
	public static bool allchecks;
	public MovieTexture MyVideoTexture;

	public virtual void Start() {
		// The flag is static, so it is reset here to keep Update from loading a level before this
		// run's settings are restored.
		allchecks = false;
		GUIAbout.macappstore = true;
		StartCoroutine(InitializeGame());
	}

	public virtual System.Collections.IEnumerator InitializeGame() {
		while (Screen.width == 0 || Screen.height == 0) {
			yield return null;
		}
		if (!MyVideoTexture.isPlaying) {
			MyVideoTexture.Play();
			audio.Play();
		}
		GUISettingss.volumeFX = PlayerPrefs.GetFloat("VolumeFX", 1f);
		GUISettingss.volumeBG = PlayerPrefs.GetFloat("VolumeBG", 0.5f);
		// A missing "Table" key yields 0, so Update would load "Game0".
		GUISettingss.selectionTable = PlayerPrefs.GetInt("Table");
		GUISettingss.dynamicCamera = PlayerPrefs.GetInt("DynamicCamera") == 1;
		GUISettingss.bigWindow = PlayerPrefs.GetInt("BigWindow") == 1;
		GUISettingss.topCamera = PlayerPrefs.GetInt("TopCamera", 1) == 1;
		GUISettingss.ballTrail = PlayerPrefs.GetInt("BallTrail") == 1;
		GUISettingss.showInstructions = PlayerPrefs.GetInt("ShowInstructions", 1) == 1;
		yield return new WaitForSeconds(1f);
		GUIAbout.unlocked = true;
		allchecks = true;
	}

	public virtual void Update() {
		if (!MyVideoTexture.isPlaying && !audio.isPlaying && allchecks) {
			Application.LoadLevel("Game" + GUISettingss.selectionTable);
		}
	}

	public virtual void OnGUI() {
		// Screens wider than 550 get a centred 600x400 box. A width of 800 puts it at x=100.
		// Narrower screens get a 400x266 box.
		if (Screen.width > 550) {
			GUI.Box(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 200, 600, 400), MyVideoTexture);
		} else {
			GUI.Box(new Rect(Screen.width / 2 - 200, Screen.height / 2 - 133, 400, 266), MyVideoTexture);
		}
	}

}
