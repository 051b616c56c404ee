/*
 * When any collider enters, plays the sound unless muted, adds puntaje to score, and turns on two
 * lights for one second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerLight2 : MonoBehaviour {
	public Light lightObject;
	public Light lightObject2;
	public int puntaje;
	public ScoreScript score;
	
	public virtual System.Collections.IEnumerator OnTriggerEnter ( Collider other  )  {
		audio.volume = GUISettingss.volumeFX;
		if (!GUISettingss.muteSound) audio.Play ();
      	score.AddToScore( puntaje );
      	
      	lightObject.enabled = true;
      	lightObject2.enabled = true;
      	
      	// If the trigger is entered again within this second, the earlier coroutine still turns
      	// both lights off at its own mark.
      	yield return(new WaitForSeconds(1f));
      	lightObject.enabled = false;
      	lightObject2.enabled = false;
	}
	
	public virtual void Main () {
	}
}
