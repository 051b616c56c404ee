/*
 * Hits a ball reported by TriggerControlRightTop with the same right-arrow or "/" keys, turning
 * this object -90 degrees on x while the key is down and back on release. The key-down and key-up
 * turns must stay paired, or the flipper's rest angle drifts.
 */
using UnityEngine;

public class MoveRightCilinder : MonoBehaviour {

	public GameObject pelota;

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("right") || Input.GetKeyDown ("/")) 
		{
			audio.volume=GUISettingss.volumeFX;
			if (!GUISettingss.muteSound) audio.Play();
			if((bool)TriggerControlRightTop.ballinright){
				pelota=GameObject.Find((string)TriggerControlRightTop.nameofball);
				// Subtracts 20 times this object's forward direction, measured after any earlier
				// turns, from the ball's velocity.
				pelota.rigidbody.velocity-=(transform.forward*20);
				FastControl.allowthru=true;
				
				
				// Moves the ball one twentieth of its new velocity at once.
				Vector3 position = pelota.rigidbody.position;
				position.x+=(pelota.rigidbody.velocity.x/20);
				position.y+=(pelota.rigidbody.velocity.y/20);
				position.z+=(pelota.rigidbody.velocity.z/20);
				pelota.rigidbody.position = position;
			}
			transform.Rotate(-90,0,0);

		}
		
		if (Input.GetKeyUp("right") || Input.GetKeyUp ("/")) 
		{
			if((bool)TriggerControlRightTop.ballinright){
				pelota=GameObject.Find((string)TriggerControlRightTop.nameofball);
				// On release the ball's y and z positions and its z speed are set to zero; its x
				// position and other speeds stay.
				Vector3 position = pelota.rigidbody.position;
				position.y = 0;
				position.z =0;
				pelota.rigidbody.position = position;
				Vector3 velocity = pelota.rigidbody.velocity;
				velocity.z=0;
				pelota.rigidbody.velocity = velocity;
				
			}

			transform.Rotate(90,0,0);
		}

	}
}
