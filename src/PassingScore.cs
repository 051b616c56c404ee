/*
 * On any trigger entry it plays a sound if not muted and adds puntaje to the linked ScoreScript.
 */
using UnityEngine;

public class PassingScore : MonoBehaviour {
	
	public int puntaje;
	public ScoreScript score;

	void  OnTriggerEnter ( Collider other  )   {
		audio.volume=GUISettingss.volumeFX;
		if(!GUISettingss.muteSound)audio.Play();
		score.AddToScore(puntaje);
	}
}
