/*
 * Records whether a collider with a rigidbody is inside this trigger, and its name, in static
 * fields that other scripts poll; an exit also clears FastControl.allowthru.
 */
using UnityEngine;

[System.Serializable]
public class TriggerControlLeftTop : MonoBehaviour {
	/// <summary>
	/// Static, so all instances write the same boxed bool.
	/// </summary>
	public static object ballinleft;
	public static object nameofball;
	
	public virtual void Start () {
		ballinleft = false;
		nameofball = string.Empty;
	}
	
	public virtual void Update () {
		
	}
	
	public virtual void  OnTriggerEnter ( Collider other  )  {
			if(other.attachedRigidbody)
			{
				ballinleft = true;
				nameofball = other.name;
			}
	}
	
	public virtual void  OnTriggerExit ( Collider other  )  {
			if(other.attachedRigidbody)
			{
				ballinleft = false;
				FastControl.allowthru = false;
				nameofball = string.Empty;
			}
	}
	public virtual void Main () {
	}
}
