/*
 * Records in static fields whether a rigidbody is inside this trigger and its name; BallOutScript
 * reads both to find the waiting ball.
 */
using System;
using UnityEngine;

[Serializable]
public class INITTriggerControl : MonoBehaviour
{
	public static object ballin;
	
	public static object nameofball;
	
	public virtual void  Start (){
		ballin =false;
		nameofball =string.Empty;
	}
		
	public virtual void  Update (){
	}
	
	public virtual void  OnTriggerEnter ( Collider  other  )
	{
		if (other.attachedRigidbody)
		{
			ballin = true;
			nameofball = other.name;
		}	
	}
	
	public virtual void  OnTriggerExit ( Collider  other  ){
		if (other.attachedRigidbody)
		{
			ballin = false;
			nameofball =string.Empty;
		}
	}
}
