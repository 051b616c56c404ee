/*
 * Turns the down key into a plunger. Each 0.05 seconds it is held, up to 15 steps, the shooter
 * moves down and forward and the spring is squashed. On release the shooter moves back and sounds
 * play. If the trigger reports a ball, that ball's velocity is set from the step count.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class ShooterScript : MonoBehaviour {
	private bool actuated = false;
	public GameObject pelota;
	private int fuerza = 0;
	public AudioClip Click;
	public AudioClip Shoot;
	public object instructions;
	public Transform resorte;
	private float timereference; 
	private float escalainit;
	private float escalaresorte;
	
	public void Start () {
		actuated = false;
        fuerza = 0;
		instructions = GameObject.Find("Instructions");
		timereference = UnityEngine.Time.time;
		escalainit = resorte.localScale.y;
		escalaresorte = escalainit;
		// The cast assumes an object named Instructions exists in the scene.
		if(GUISettingss.showInstructions)
			((GameObject)instructions).active = true;
		else
			((GameObject)instructions).active = false;
	}
	
	// Update is called once per frame
	public void Update () {
		// Shoot part
		if(Input.GetKey ("down") && fuerza < 15 && Time.time > timereference + 0.05f){
			((GameObject)instructions).active = false;
			// Disparador
			Vector3 position = transform.position;
			position.y -= 0.015f;
			transform.position = position;
			position = transform.position;
			position.z += 0.015f;
			transform.position = position;
			actuated = true;
			fuerza++;
			timereference = Time.time;
			// The spring shrinks by a thirtieth of its starting height per step and is clamped at
			// half, so 15 steps land exactly on half.
			escalaresorte -= escalainit/30;
			if (! (escalaresorte >= escalainit/2))
				escalaresorte = escalainit/2;
			Vector3 escala = resorte.localScale;
			escala.y = escalaresorte;
			resorte.localScale = escala;
		}
		
		if(Input.GetKeyUp ("down"))
		{
			if (actuated==true)
			{
				audio.clip = Click;
				audio.volume = GUISettingss.volumeFX;
				if (GUISettingss.muteSound == false) audio.Play();
				Vector3 position = transform.position;
				// Undoes the press at 0.015 per step: for example, 10 steps move it back 0.15 on
				// each axis.
				position.y = transform.position.y +(0.015f) * fuerza;
				transform.position = position;
				position = transform.position;
				position.z = transform.position.z -(0.015f) * fuerza;
				transform.position = position;
				if (RuntimeServices.ToBool(TriggerControl.ballin))
				{
					audio.clip = Shoot;
					audio.volume = GUISettingss.volumeFX;
					if (GUISettingss.muteSound == false) audio.Play();
					pelota = GameObject.Find((string)TriggerControl.nameofball);
					Vector3 velocidad = pelota.rigidbody.velocity;
					// Launch speed scales with the steps: 15 steps give 6 on y and -6 on z.
					velocidad.z = -0.4f *fuerza;
					pelota.rigidbody.velocity = velocidad;
					velocidad = pelota.rigidbody.velocity;
					velocidad.y = 0.4f *fuerza;
					pelota.rigidbody.velocity = velocidad;
				}
			}
            // This reset runs on every key release, even when no press was counted.
            fuerza = 0;
			actuated = false;
			escalaresorte = escalainit;
			Vector3 escala = resorte.localScale;
			escala.y = escalaresorte;
			resorte.localScale = escala;

		}
	}
}
