/*
 * Turns gravity back on for any rigidbody that enters, undoing the tunnel and turbine triggers.
 */
using UnityEngine;

[System.Serializable]
public class TriggerTurbinaOutSimple : MonoBehaviour {
	
	public virtual void  OnTriggerEnter ( Collider other  )  {
		if(other.attachedRigidbody) other.attachedRigidbody.useGravity = true;
	}
	
	public virtual void Main () {
	}
}
