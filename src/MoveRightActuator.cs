/*
 * Launches a ball sitting in the right trigger zone while the right-arrow or "/" key is held, and
 * pulls the flipper back on release. On key down it plays a sound at the shared effects volume. If
 * TriggerControlRight reports a ball, it looks that ball up by name and sets its velocity from the
 * ball's offset to the "ReferenceRight" object. It then sets FastControl.allowthru and turns this
 * object 60 degrees; key up undoes the turn and moves the ball.
 */
using UnityEngine;

public class MoveRightActuator : MonoBehaviour {

	public bool rightactuated;
	public GameObject pelota;
	public GameObject reference;
	public float newx;
	public float newy;
	public float newangle;
	public float fuerza;

	// Use this for initialization
	void Start () {
		rightactuated = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("right") || Input.GetKeyDown ("/")) 
		{
			audio.volume=GUISettingss.volumeFX;
			if (!GUISettingss.muteSound) audio.Play();
			if((bool)TriggerControlRight.ballinright){
				
				pelota=GameObject.Find((string)TriggerControlRight.nameofball);
				reference=GameObject.Find ("ReferenceRight");
				
				// The vertical gap is scaled by 1.4142 before the angle and strength are taken
				// from the offset.
				newx=pelota.rigidbody.position.x-reference.transform.position.x;
				newy=(reference.transform.position.y-pelota.rigidbody.position.y)*1.4142f;
				newangle=Mathf.Atan2(newy,newx);
				
				fuerza=Mathf.Sqrt((Mathf.Pow(newx,2)+Mathf.Pow(newy,2)));
				
				
				// fuerza times Cos(newangle) equals newx, so z becomes -15*newx and y becomes
				// 15*newx; with newx=1 and newy=0 that gives z=-15 and y=15.
				float x = (-15*fuerza) * Mathf.Cos (newangle);
				Vector3 velocity = pelota.rigidbody.velocity;
				velocity.z = x;
				pelota.rigidbody.velocity = velocity;
				
				float z = (15*fuerza) * Mathf.Cos (newangle);
				velocity = pelota.rigidbody.velocity;
				velocity.y = z;
				pelota.rigidbody.velocity = velocity;
				
				// Only x keeps its old speed: 20*newy is added to it instead of replacing it.
				float y =pelota.rigidbody.velocity.x + (20*fuerza) * Mathf.Sin (newangle) ;
				velocity = pelota.rigidbody.velocity;
				velocity.x = y;
				pelota.rigidbody.velocity = velocity;
				FastControl.allowthru=true;
				
				
				// Moves the ball one twentieth of its new velocity at once, so a speed of 10 on an
				// axis shifts it 0.5.
				Vector3 position = pelota.rigidbody.position;
				position.x+=(pelota.rigidbody.velocity.x/20);
				position.y+=(pelota.rigidbody.velocity.y/20);
				position.z+=(pelota.rigidbody.velocity.z/20);
				pelota.rigidbody.position = position;
					

			}
			transform.Rotate(0,60,0);
		}

		if (Input.GetKeyUp("right") || Input.GetKeyUp ("/")) 
		{
			if((bool)TriggerControlRight.ballinright){
				pelota=GameObject.Find((string)TriggerControlRight.nameofball);
				Vector3 position = pelota.rigidbody.position;
				position.y -=0.5f;
				position.z +=0.5f;
				pelota.rigidbody.position = position;
				// On release the ball is moved 0.5 down and 0.5 along z, and its z speed is set to
				// 5.
				var z=5;
				Vector3 velocity = pelota.rigidbody.velocity;
				velocity.z=z;
				pelota.rigidbody.velocity = velocity;
				
				
			}

			transform.Rotate(0,-60,0);
		}

	}
}
