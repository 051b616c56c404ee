/*
 * Keeps the score in static fields, reset in Start and redrawn into the GUI text every frame.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ScoreScript : MonoBehaviour {
	public static object points; 
	public static object posted;
	
	public void Start () {
		points = 0;
		posted = false;
	}
	
	// Update is called once per frame
	public void Update () {
		guiText.text = "Score: " + points.ToString();
	}

	public void AddToScore (object addition) {
		// Adds through the Boo runtime because points is typed as object.
		points = RuntimeServices.InvokeBinaryOperator("op_Addition", points, addition);
	}
}
