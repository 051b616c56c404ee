/*
 * Lifts a rigidbody entering the turbine: it switches off gravity and zeroes the velocity, then
 * applies a force up and toward +z on entry and on every physics step while the body stays.
 */
using UnityEngine;

[System.Serializable]
public class TriggerTurbina : MonoBehaviour {
	
	public GameObject pelota;
	
	public virtual void  OnTriggerEnter ( Collider other  )  {
		if(other.attachedRigidbody)
		{
			// The AudioSource is optional here; without one the ball is still lifted in silence.
			if(audio){
				audio.volume = GUISettingss.volumeFX;
				// Plays only on table 0 when sound is not muted.
				if (!GUISettingss.muteSound && GUISettingss.selectionTable==0) audio.Play ();
			}
			other.attachedRigidbody.useGravity = false;
			Vector3 velocity = other.attachedRigidbody.velocity;
			velocity.x = 0;
			velocity.y = 0;
			velocity.z = 0;
			other.attachedRigidbody.velocity = velocity;
			other.attachedRigidbody.AddForce(0,40,40);
		}
	}

	public virtual void  OnTriggerStay ( Collider other  )  {
		if(other.attachedRigidbody)  other.attachedRigidbody.AddForce(0,40,40);
	}
	
	public virtual void Main () {
	}
}
