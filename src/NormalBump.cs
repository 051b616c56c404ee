/*
 * Bumper that, on contact, plays a sound, lights up for 0.5 seconds, adds 2000 points and pushes
 * the ball away from its centre.
 */
using System;
using UnityEngine;

[Serializable]
public class NormalBump : MonoBehaviour
{
	public object newx;
	public object newy;
	public object newangle;
	public ScoreScript score;
	
	public virtual void  OnTriggerEnter ( Collider  other  )
	{
		audio.volume = GUISettingss.volumeFX; 
		if (!GUISettingss.muteSound) audio.Play(); 
		light.enabled = true;
		Invoke("TurnOfflight",0.5f);
		newx = other.rigidbody.position.x-transform.position.x;
		// The angle comes from the offset from the bumper's centre, with y scaled by 1.4142. A
		// ball straight along +x gives angle 0 and velocity (5, 0, 0); one straight above gives
		// about (0, 5, -5).
		newy = (other.rigidbody.position.y-transform.position.y)*1.4142f;
		newangle = (Mathf.Atan2(((float)newy),((float)newx)));
		other.rigidbody.velocity = new Vector3(other.rigidbody.velocity.x, other.rigidbody.velocity.y, -5*Mathf.Sin(((float)newangle)));
		other.rigidbody.velocity = new Vector3(other.rigidbody.velocity.x, 5 *Mathf.Sin(((float)newangle)), other.rigidbody.velocity.z);
		other.rigidbody.velocity = new Vector3(5 *Mathf.Cos(((float)newangle)), other.rigidbody.velocity.y, other.rigidbody.velocity.z);
		score.AddToScore(2000);
	}
	
	public virtual void  TurnOfflight (){
		light.enabled = false;
		}
}
