/*
 * Captures a rigidbody entering this tunnel: it plays the sound unless muted, switches off gravity
 * and zeroes the velocity, then pushes the body up and toward -z on entry and on every physics
 * step.
 */
using UnityEngine;

[System.Serializable]
public class TriggerTunelMarmol : MonoBehaviour {
	
	public virtual void  OnTriggerEnter ( Collider other  )  {
		if (other.attachedRigidbody)
		{
			audio.volume = GUISettingss.volumeFX;
			if (!GUISettingss.muteSound) audio.Play ();
			// Gravity stays off after exit until a trigger such as TriggerTurbinaOut turns it back
			// on.
			other.attachedRigidbody.useGravity = false;
			Vector3 velocity = other.attachedRigidbody.velocity;
			velocity.x = 0;
			velocity.y = 0;
			velocity.z = 0;
			other.attachedRigidbody.velocity = velocity;
			other.attachedRigidbody.AddForce(0,40,-40);
		
		}
	}

	public virtual void  OnTriggerStay ( Collider other  )  {
		if(other.attachedRigidbody)  other.attachedRigidbody.AddForce(0,40,-40);
	}
	
	public virtual void Main () {
	}
}
