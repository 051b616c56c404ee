/*
 * Keeps the game's options in static fields, so they outlast scene loads, and draws a Settings
 * screen in which each control writes its result straight back into its field. OnGUI redraws every
 * control from the current values on each GUI pass, so a change made anywhere shows at once.
 */
using UnityEngine;

/// <summary>
/// The settings every script reads, and the Settings screen that lets the player change them. They are
/// loaded by the intro and saved by GUINavegation on quit.
/// </summary>
[System.Serializable]
public class GUISettingss : MonoBehaviour {
	public static float volumeFX = 1.0f;
	public static float volumeBG = 0.5f;
	/// <summary>
	/// This is an index into PlayersList: 0 is one player, 1 is two.
	/// </summary>
	public static int selectionPlayers = 0;
	/// <summary>
	/// This is an index into TablesList, from 0 to 4.
	/// </summary>
	public static int selectionTable = 0;
	public static bool muteSound = false;
	public static bool dynamicCamera = false;
	public static bool bigWindow = false;
	public static bool topCamera = true;
	public static bool fasterBall = false;
	public static bool ballTrail = false;
	public static bool showInstructions = true;
	public GUISkin skinrest;
	string[] PlayersList = new string[] {"One Player", "Two Players"};
	string[] TablesList = new string[] {"Table 1", "Table 2", "Table 3", "Table 4", "Table 5"};

	public virtual void OnGUI () {
		GUI.skin = skinrest;
		// Labels start 150 pixels left of centre and controls start at centre: on a screen 800
		// pixels wide, labels sit at x 250 and sliders at x 400.
		GUI.Label(new Rect(Screen.width / 2 - 150, 50, 140, 30), "Effects Volume");
		GUI.SetNextControlName("volumeFX");
		volumeFX = GUI.HorizontalSlider(new Rect(Screen.width / 2, 55, 150, 30), volumeFX, 0.0f, 1.0f);
		GUI.Label(new Rect(Screen.width / 2 - 150, 80, 140, 30), "Music Volume");
		GUI.SetNextControlName("volumeBG");
		volumeBG = GUI.HorizontalSlider(new Rect(Screen.width / 2, 85, 150, 30), volumeBG, 0.0f, 1.0f);
		// Two columns put both player choices in one row; the table grid uses five columns, so all
		// five tables also fit in one row.
		selectionPlayers = GUI.SelectionGrid(new Rect(Screen.width / 2 - 150, 120, 300, 30), selectionPlayers, PlayersList, 2);
		selectionTable = GUI.SelectionGrid(new Rect(Screen.width / 2 - 150, 160, 300, 30), selectionTable, TablesList, 5);
		muteSound = GUI.Toggle(new Rect(Screen.width / 2 - 150, 200, 300, 30), muteSound, "Mute Sound");
		dynamicCamera = GUI.Toggle(new Rect(Screen.width / 2 - 150, 230, 300, 30), dynamicCamera, "Dynamic Camera");
		topCamera = GUI.Toggle(new Rect(Screen.width / 2 - 150, 260, 300, 30), topCamera, "Top Camera");
		fasterBall = GUI.Toggle(new Rect(Screen.width / 2 - 150, 290, 300, 30), fasterBall, "Faster Ball");
		ballTrail = GUI.Toggle(new Rect(Screen.width / 2 - 150, 320, 300, 30), ballTrail, "Ball Trail");
		bigWindow = GUI.Toggle(new Rect(Screen.width / 2 - 150, 350, 300, 30), bigWindow, "Big Window");
		// This toggle is anchored 220 pixels above the bottom edge, unlike the fixed rows above
		// it.
		showInstructions = GUI.Toggle(new Rect(Screen.width / 2 - 150, Screen.height - 220, 300, 30), showInstructions, "Show Instructions");
	}
}
