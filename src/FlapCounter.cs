/*
 * Counts trigger entries; on exactly the fourth it plays a sound and raises ClosingFlapLeft and
 * ClosingFlapRight by 0.3 units, and later entries do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class FlapCounter : MonoBehaviour
{
	public int ballcount=0;
	public virtual void  OnTriggerEnter ( Collider  other  ){
		ballcount++;
		if (ballcount==4)
		{
		audio.volume = GUISettingss.volumeFX; 
		if (!GUISettingss.muteSound) audio.Play(); 
		GameObject flap1 = GameObject.Find("ClosingFlapLeft");
		flap1.transform.Translate(0,0.3f,0);
		GameObject flap2 = GameObject.Find("ClosingFlapRight");
		flap2.transform.Translate(0,0.3f,0);
		}
	}
}
