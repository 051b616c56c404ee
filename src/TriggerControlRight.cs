/*
 * Flags a collider with a rigidbody inside this right-side trigger and keeps its name in static
 * fields; on exit both reset and FastControl.allowthru is cleared.
 */
using UnityEngine;

[System.Serializable]
public class TriggerControlRight : MonoBehaviour {
	/// <summary>
	/// Shared by every instance and stored as a boxed bool.
	/// </summary>
	public static object ballinright;
	public static object nameofball;

	public virtual void Start () {
		ballinright = false;
		nameofball = string.Empty;
	}
	
	public virtual void Update () {
		
	}

	public virtual void  OnTriggerEnter ( Collider other  )  {
			if(other.attachedRigidbody)
			{
				ballinright = true;
				nameofball = other.name;
			}
	}
	
	public virtual void  OnTriggerExit ( Collider other  )  {
			if(other.attachedRigidbody)
			{
				ballinright = false;
				FastControl.allowthru = false;
				nameofball = string.Empty;
			}
	}
	
	public virtual void Main () {
	}
}
