/*
 * Keeps in statics whether a physics object is inside this trigger and its name, for other scripts
 * to read.
 */
using UnityEngine;

public class TriggerControl : MonoBehaviour {

	public static bool ballin;
	public static string nameofball;
	// Use this for initialization
	void Start () {
		ballin=false;
		nameofball=string.Empty;

	}
	
	

	
	/// <summary>
	/// Objects without a rigidbody are ignored. The latest entry overwrites the name and is also
	/// stored in BounceCamera.balltofollow.
	/// </summary>
	void  OnTriggerEnter ( Collider other  )   {
		if (other.attachedRigidbody) {
				ballin =true;
				nameofball=other.name;
				BounceCamera.balltofollow=other.gameObject;
			}

	}

	/// <summary>
	/// Any rigidbody leaving clears the flags, even if another rigidbody is still inside.
	/// </summary>
	void  OnTriggerExit ( Collider other  )   {
		if (other.attachedRigidbody) {
			ballin =false;
			nameofball=string.Empty;
		}
		
	}
}
