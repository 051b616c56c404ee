using UnityEngine;

/// <summary>
/// Same as SwitcherControl but swings the other way first.
/// </summary>
public class SwitcherControl4 : MonoBehaviour {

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
				transform.Rotate(0,-50,0);
				switcherposition="L";
			}
			else
			{
				transform.Rotate(0,50,0);
				switcherposition="R";
			}
			timereference=Time.time;
		}
	}
}
