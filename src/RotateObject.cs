using UnityEngine;

[System.Serializable]
public class RotateObject : MonoBehaviour {
	public int anglevel = 0;

	// Update is called once per frame
	public void Update () {
		// Speed is anglevel times 30 degrees per second about the local Y axis, so a value of 2
		// turns 60 degrees each second.
		transform.Rotate( 0, anglevel * UnityEngine.Time.deltaTime * 30, 0);
	}
}
