/*
 * When any collider enters, plays the effect sound unless muted, adds puntaje to score, and lights
 * lightObject for one second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerLight : MonoBehaviour {
	public Light lightObject;
	public int puntaje;
	public ScoreScript score;
	
	/// <summary>
	/// Returning IEnumerator makes Unity run this as a coroutine.
	/// </summary>
	public virtual System.Collections.IEnumerator OnTriggerEnter ( Collider other  )  {
		audio.volume = GUISettingss.volumeFX;
		if (!GUISettingss.muteSound) audio.Play ();
      	score.AddToScore( puntaje );
      	lightObject.enabled = true;
      	
      	yield return(new WaitForSeconds(1f));
      	lightObject.enabled = false;
	}
	
	public virtual void Main () {
	}
}
