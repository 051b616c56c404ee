/*
 * Pushes any rigidbody in this trigger toward world +x, with a force of 10 on entry and again on
 * each physics step while it stays.
 */
using UnityEngine;

[System.Serializable]
public class TriggerPushIn : MonoBehaviour {
	public GameObject pelota;

	public virtual void  OnTriggerEnter ( Collider other  )  {
		if(other.attachedRigidbody) other.attachedRigidbody.AddForce(10,0,0);
	}

	public virtual void  OnTriggerStay ( Collider other  )  {
		if(other.attachedRigidbody) other.attachedRigidbody.AddForce(10,0,0);
	}
	
	public virtual void Main () {
	}
}
