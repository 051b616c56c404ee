/*
 * Spins the ball very slightly each frame and limits its physics speed to 12.
 */
using UnityEngine;

public class RotateBall : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		transform.Rotate(0,.0001f,0);
	}
	void FixedUpdate () { 
		float limit=12;
			float speed = Mathf.Sqrt(( Mathf.Pow(rigidbody.velocity.x,2)+Mathf.Pow(rigidbody.velocity.y,2)+Mathf.Pow(rigidbody.velocity.z,2)));   
		if (speed>limit){
			Vector3 velocity = rigidbody.velocity;
			// Keeps the direction and scales the length to the limit: (12,16,0) has speed 20 and
			// becomes (7.2,9.6,0).
			velocity.x =velocity.x*limit/speed;
			velocity.y =velocity.y*limit/speed;
			velocity.z =velocity.z*limit/speed;	
			rigidbody.velocity = velocity;
		}

	}
}
