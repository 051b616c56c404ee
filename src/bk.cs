/*
 * Rotates this object 60 degrees about Y while a bound key is held, and, if TriggerControlRightTop
 * reports a ball in its zone, launches that ball on press and nudges it on release. The inverted
 * flag picks the key pair: "left"/"z" when true, "right"/"/" when false. Both branches run
 * identical steps. Each press plays the attached audio at GUISettingss.volumeFX unless muted, and
 * sets FastControl.allowthru when a ball is launched.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class bk : MonoBehaviour
{
	public virtual void Start()
	{
		rightactuated = false;
	}

	public virtual void Update()
	{
		if (Boolean.Equals(inverted, true))
		{
			if (Input.GetKeyDown("left") || Input.GetKeyDown("z"))
			{
				audio.volume = GUISettingss.volumeFX;
				if (Boolean.Equals(GUISettingss.muteSound, false))
				{
					audio.Play();
				}
				if (RuntimeServices.ToBool(TriggerControlRightTop.ballinright))
				{
					// The ball is looked up by the name TriggerControlRightTop stores, converted
					// from object to string, on every key event.
					pelota = GameObject.Find((string)RuntimeServices.Coerce(TriggerControlRightTop.nameofball, typeof(string)));
					GameObject ball = (GameObject)pelota;
					reference = GameObject.Find("ReferenceRightTop");
					newx = ball.rigidbody.position.x - reference.transform.position.x;
					// The vertical offset from "ReferenceRightTop" is scaled by 1.4142 before the
					// angle and magnitude are taken from it.
					newy = (reference.transform.position.y - ball.rigidbody.position.y) * 1.4142f;
					newangle = Mathf.Atan2(RuntimeServices.UnboxSingle(newy), RuntimeServices.UnboxSingle(newx));
					// The angle and length are the polar form of the offset. Example: newx 3, newy
					// 4 gives fuerza 5 and cos 0.6, sin 0.8, so velocity z becomes -45, y becomes
					// 45, and x gains 80.
					fuerza = Mathf.Sqrt(Mathf.Pow(RuntimeServices.UnboxSingle(newx), 2f) + Mathf.Pow(RuntimeServices.UnboxSingle(newy), 2f));
					Vector3 velocity = ball.rigidbody.velocity;
					velocity.z = -15f * RuntimeServices.UnboxSingle(fuerza) * Mathf.Cos(RuntimeServices.UnboxSingle(newangle));
					velocity.y = 15f * RuntimeServices.UnboxSingle(fuerza) * Mathf.Cos(RuntimeServices.UnboxSingle(newangle));
					// Only x keeps the ball's existing velocity; y and z are replaced outright.
					velocity.x = velocity.x + 20f * RuntimeServices.UnboxSingle(fuerza) * Mathf.Sin(RuntimeServices.UnboxSingle(newangle));
					ball.rigidbody.velocity = velocity;
					FastControl.allowthru = true;
					Vector3 position = ball.rigidbody.position;
					// The ball is stepped ahead by one twentieth of its new velocity; in the
					// example, z moves by -2.25.
					position.x = position.x + velocity.x / 20f;
					position.y = position.y + velocity.y / 20f;
					position.z = position.z + velocity.z / 20f;
					ball.rigidbody.position = position;
				}
				// The rotation happens whether or not a ball was launched, and key-up applies -60,
				// so a press and release pair returns to the starting angle.
				transform.Rotate(0f, 60f, 0f);
			}
			if (Input.GetKeyUp("left") || Input.GetKeyUp("z"))
			{
				if (RuntimeServices.ToBool(TriggerControlRightTop.ballinright))
				{
					pelota = GameObject.Find((string)RuntimeServices.Coerce(TriggerControlRightTop.nameofball, typeof(string)));
					GameObject ball = (GameObject)pelota;
					Vector3 position = ball.rigidbody.position;
					// On release the ball drops 0.5 and moves 0.5 along z, and its z velocity is
					// set to 5 while x and y are kept.
					position.y = position.y - 0.5f;
					position.z = position.z + 0.5f;
					ball.rigidbody.position = position;
					Vector3 velocity = ball.rigidbody.velocity;
					velocity.z = 5f;
					ball.rigidbody.velocity = velocity;
				}
				transform.Rotate(0f, -60f, 0f);
			}
		}
		else
		{
			// Mirror of the inverted branch, reading the other key pair.
			if (Input.GetKeyDown("right") || Input.GetKeyDown("/"))
			{
				audio.volume = GUISettingss.volumeFX;
				if (Boolean.Equals(GUISettingss.muteSound, false))
				{
					audio.Play();
				}
				if (RuntimeServices.ToBool(TriggerControlRightTop.ballinright))
				{
					pelota = GameObject.Find((string)RuntimeServices.Coerce(TriggerControlRightTop.nameofball, typeof(string)));
					GameObject ball = (GameObject)pelota;
					reference = GameObject.Find("ReferenceRightTop");
					newx = ball.rigidbody.position.x - reference.transform.position.x;
					newy = (reference.transform.position.y - ball.rigidbody.position.y) * 1.4142f;
					newangle = Mathf.Atan2(RuntimeServices.UnboxSingle(newy), RuntimeServices.UnboxSingle(newx));
					fuerza = Mathf.Sqrt(Mathf.Pow(RuntimeServices.UnboxSingle(newx), 2f) + Mathf.Pow(RuntimeServices.UnboxSingle(newy), 2f));
					Vector3 velocity = ball.rigidbody.velocity;
					velocity.z = -15f * RuntimeServices.UnboxSingle(fuerza) * Mathf.Cos(RuntimeServices.UnboxSingle(newangle));
					velocity.y = 15f * RuntimeServices.UnboxSingle(fuerza) * Mathf.Cos(RuntimeServices.UnboxSingle(newangle));
					velocity.x = velocity.x + 20f * RuntimeServices.UnboxSingle(fuerza) * Mathf.Sin(RuntimeServices.UnboxSingle(newangle));
					ball.rigidbody.velocity = velocity;
					FastControl.allowthru = true;
					Vector3 position = ball.rigidbody.position;
					position.x = position.x + velocity.x / 20f;
					position.y = position.y + velocity.y / 20f;
					position.z = position.z + velocity.z / 20f;
					ball.rigidbody.position = position;
				}
				transform.Rotate(0f, 60f, 0f);
			}
			if (Input.GetKeyUp("right") || Input.GetKeyUp("/"))
			{
				if (RuntimeServices.ToBool(TriggerControlRightTop.ballinright))
				{
					pelota = GameObject.Find((string)RuntimeServices.Coerce(TriggerControlRightTop.nameofball, typeof(string)));
					GameObject ball = (GameObject)pelota;
					Vector3 position = ball.rigidbody.position;
					position.y = position.y - 0.5f;
					position.z = position.z + 0.5f;
					ball.rigidbody.position = position;
					Vector3 velocity = ball.rigidbody.velocity;
					velocity.z = 5f;
					ball.rigidbody.velocity = velocity;
				}
				transform.Rotate(0f, -60f, 0f);
			}
		}
	}

	public object rightactuated;

	public object pelota;

	public GameObject reference;

	public bool inverted;

	/// <summary>
	/// These fields hold boxed floats, so each use goes through RuntimeServices.UnboxSingle.
	/// </summary>
	public object newx;

	public object newy;

	public object newangle;

	public object fuerza;
}
