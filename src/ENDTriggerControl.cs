/*
 * One second after a body enters, moves it to a fixed position, with FastControl.allowthru true
 * for the 0.2 seconds around the move.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ENDTriggerControl : MonoBehaviour
{
	public virtual IEnumerator OnTriggerEnter ( Collider  other  )
	{
		// Colliders with no attached rigidbody are ignored.
		if (other.attachedRigidbody)
		{
			yield return new WaitForSeconds (1);
			FastControl.allowthru = true;
			other.rigidbody.position = new Vector3(1.2293f, other.rigidbody.position.y, other.rigidbody.position.z);
			other.rigidbody.position = new Vector3(other.rigidbody.position.x, -0.9616f, other.rigidbody.position.z);
			other.rigidbody.position = new Vector3(other.rigidbody.position.x, other.rigidbody.position.y, 0.4781f);
			yield return new WaitForSeconds (0.2f);
			FastControl.allowthru = false;
		}
	}
}
