/*
 * Catches a rigidbody leaving the turbine: it keeps gravity off and pulls the body down while it
 * is inside, and turns gravity back on when it leaves; ballin tracks whether a body is inside.
 */
using UnityEngine;

[System.Serializable]
public class TriggerTurbinaOut : MonoBehaviour {
	public object ballin;
	public GameObject pelota;
	
	public virtual void Start (  )  {
		ballin = false;
	}

	public virtual void  OnTriggerEnter ( Collider other  )  {
		if(other.attachedRigidbody) 
		{
			ballin = true;
			// A body still rising is stopped dead, so the downward force below starts from rest.
			if(other.attachedRigidbody.velocity.y > 0) other.attachedRigidbody.velocity = new Vector3(0,0,0);
		}
	}

	public virtual void  OnTriggerExit ( Collider other  )  {
		if(other.attachedRigidbody) 
		{
			ballin = false;
			other.attachedRigidbody.useGravity = true;
			other.attachedRigidbody.AddForce(0,0,0);
		}
	}

	public virtual void  OnTriggerStay ( Collider other  )  {
		if(other.attachedRigidbody)
		{
			other.attachedRigidbody.useGravity = false;
		 	// This replaces gravity with a steady downward force of 10 while the body is inside.
		 	other.attachedRigidbody.AddForce(0,-10,0);
		}
	}
	
	public virtual void Main () {
	}
}
