/*
 * Turns this object once a second through a four-step cycle by 50 degrees about y, using a string
 * for the current step. Timing uses Time.time against the last switch, so a slow frame delays the
 * next step but does not skip one.
 */
using UnityEngine;

public class SwitcherControl2 : MonoBehaviour {

	public float timereference;
	public string switcherposition;

	// Use this for initialization
	void Start () {
		timereference=Time.time;
		switcherposition="MR";
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time> timereference+1)
		{
			// The cycle is MR, L, ML, R, then MR again. From MR's angle, L is at +50, ML is back
			// at 0 and R is at -50. An unknown string matches no case and only resets the timer.
			switch (switcherposition) 
			{
				case "ML":
					transform.Rotate(0,-50,0);
					switcherposition="R";
					break;
				case "L":
					transform.Rotate(0,-50,0);
					switcherposition="ML";
					break;
				case "MR":
					transform.Rotate(0,50,0);
					switcherposition="L";
					break;
				case "R":
					transform.Rotate(0,50,0);
					switcherposition="MR";
					break;
			}
			timereference=Time.time;
		}
	}
}
