using UnityEngine;

/// <summary>
/// Swings the gate 50 degrees every second, alternating between R and L.
/// </summary>
public class SwitcherControl : MonoBehaviour {

	public float timereference;
	public string switcherposition;

	// Use this for initialization
	void Start () {
		timereference=Time.time;
		switcherposition="R";
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time> timereference+1)
		{
			if (switcherposition=="R")
			{
				transform.Rotate(0,50,0);
				switcherposition="L";
			}
			else
			{
				transform.Rotate(0,-50,0);
				switcherposition="R";
			}
				// Resetting from Time.time, not adding 1, lets frame lag stretch the period.
				timereference=Time.time;
		}
	}
}
