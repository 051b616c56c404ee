/*
 * Flags a collider with a rigidbody inside this trigger and stores its name in static fields for
 * other scripts; an exit resets both and clears FastControl.allowthru.
 */
using UnityEngine;

[System.Serializable]
public class TriggerControlRightTop : MonoBehaviour {
	/// <summary>
	/// Static and boxed, so readers must cast it back to bool.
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
