/*
 * Captures a rigidbody entering this tunnel wall by switching off its gravity and zeroing its
 * velocity, then pushes it up and toward -z on entry and on each physics step while it stays.
 */
using UnityEngine;

[System.Serializable]
public class TriggerTunelPared : MonoBehaviour {
	public GameObject pelota;
	
	public virtual void  OnTriggerEnter ( Collider other  )  {
		if (other.attachedRigidbody)
		{
			audio.volume = GUISettingss.volumeFX;
			// The sound is skipped when selectionTable is 1, even when sound is not muted.
			if (!GUISettingss.muteSound && GUISettingss.selectionTable!=1) audio.Play ();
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
