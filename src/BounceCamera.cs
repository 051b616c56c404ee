/*
 * Sets up and drives the camera for a ball game. Start reads GUISettingss flags to pick field of
 * view, camera position and trail visibility, and caches the "Ball1" and "Paused" objects. Update
 * then optionally eases the view toward the ball and owns game speed through Time.timeScale.
 * AreWePaused stops the speed setting from undoing a pause.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class BounceCamera : MonoBehaviour {
	public Transform target;
	public static GameObject balltofollow;
	Vector3 dampedball;
	public bool AreWePaused;
	/// <summary>
	/// Held as object, so its active flag is set by name through RuntimeServices.SetProperty.
	/// </summary>
	public object paused;
	public GameObject Trail1;
	public GameObject Trail2;
	public GameObject Trail3;
	public GameObject Trail4;
	public GameObject Trail5;
	public GameObject Trail6;
	
	public virtual void Start () {
		if (GUISettingss.dynamicCamera)
			Camera.main.fieldOfView = 40;
		else
			Camera.main.fieldOfView = 60;
		
		balltofollow = GameObject.Find("Ball1");
		
		AreWePaused = false;
		
		paused = GameObject.Find("Paused");
		RuntimeServices.SetProperty(paused, "active", false);
	
		if (GUISettingss.topCamera) {
			transform.position = new Vector3(-0.1515f, 3.7162f, 3.3386f);
			transform.LookAt(target);
		} else {
			transform.position = new Vector3(-0.1515f, 1.2609f, 3.4921f);
			transform.LookAt(target);
		}
		
		// Starting from the ball's real position keeps the first Lerp from swinging the view in
		// from the origin.
		dampedball = balltofollow.transform.position;
		
		if (GUISettingss.ballTrail)
		{
			Trail1.active = true;
			Trail2.active = true;
			Trail3.active = true;
			Trail4.active = true;
			Trail5.active = true;
			Trail6.active = true;
		}
		else
		{
			Trail1.active = false;
			Trail2.active = false;
			Trail3.active = false;
			Trail4.active = false;
			Trail5.active = false;
			Trail6.active = false;
		}
	}
	
	public virtual void Update () {
		if (GUISettingss.dynamicCamera)
		{
			// A factor of 2*deltaTime closes about 3.3% of the gap per frame at 60 fps, so the
			// view trails the ball smoothly.
			dampedball = Vector3.Lerp(dampedball, balltofollow.transform.position, 2*Time.deltaTime);
			transform.LookAt(dampedball);
		}
		// Skipped while paused, so the 0 set by TogglePause is kept.
		if (!AreWePaused)
			if (GUISettingss.fasterBall)
				Time.timeScale = 1.25f;
			else
				Time.timeScale = 1.0f;
		
		if (Input.GetKeyDown("p") || Input.GetKeyDown("space"))
			TogglePause();
		
		// Down only resumes a paused game. It never pauses one.
		if (Input.GetKeyDown("down") && AreWePaused)
		{
			Time.timeScale = 1.0f;
			AreWePaused = false;
			RuntimeServices.SetProperty(paused, "active", false);
		}
		
		
		if (Input.GetKeyDown("up"))
		{
			//get the chopper and animate
			GameObject chopper = GameObject.Find("ParentTable");
			chopper.animation.Play();
			audio.volume = GUISettingss.volumeFX;
			if (!GUISettingss.muteSound)
				audio.Play();
		}
	}
	
	public virtual void TogglePause()
	{
		if (AreWePaused == false) {
			Time.timeScale = 0;
			AreWePaused = true;
			RuntimeServices.SetProperty(paused, "active", true);
		}
		else
		{
			Time.timeScale = 1.0f;
			AreWePaused = false;
			RuntimeServices.SetProperty(paused, "active", false);
		}
	}
	
	public virtual void Main()
	{
	}
}
