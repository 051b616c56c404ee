/*
 * Rocks the object about its y axis along a sine curve whose phase advances 2 degrees each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class BounceSpfrout : MonoBehaviour
{
	public int theaangle=0;
	public float anglereg=0;
	public virtual void Update (){
		theaangle+=2;
		    transform.Rotate(0,(Mathf.PI/4.0f)*Time.deltaTime*30*Mathf.Sin(theaangle*Mathf.PI/180.0f)-anglereg,0);
		    anglereg=(Mathf.PI/4.0f)*Time.deltaTime*30*Mathf.Sin(theaangle*Mathf.PI/180.0f);
	}
}
