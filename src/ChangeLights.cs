/*
 * Each second of game time, sets the material's _LightMap to the next of the textures 0 through 6.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeLights : MonoBehaviour
{
	public virtual void  Update (){
		int image = (int)(Time.time%7);
		renderer.material.SetTexture("_LightMap",(Resources.Load("alpha 0"+image)  as Texture));		
	}
}
