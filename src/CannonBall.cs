/*
 * On trigger entry, plays a sound, sets the body's y and z velocity to 10, emits CannonFire
 * particles for 0.1 seconds and then adds 5000 points.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class CannonBall : MonoBehaviour
{
	public ScoreScript score;
	public virtual IEnumerator OnTriggerEnter ( Collider  other  )
	{
		audio.volume = GUISettingss.volumeFX; 
		if (!GUISettingss.muteSound) audio.Play(); 
		other.rigidbody.velocity = new Vector3(other.rigidbody.velocity.x, other.rigidbody.velocity.y, 10);
		other.rigidbody.velocity = new Vector3(other.rigidbody.velocity.x, 10, other.rigidbody.velocity.z);
		GameObject fire = GameObject.Find("CannonFire"); fire.particleEmitter.emit = true;
	
		yield return new WaitForSeconds (0.1f);
		fire.particleEmitter.emit = false; 
		score.AddToScore(5000);
	}

}
