/*
 * Drives an upper left paddle. Pressing left or Z plays the effect sound and pushes any ball
 * reported by TriggerControlLeftTop backward along this object's forward axis. It also tilts the
 * object -90 degrees about X. Releasing the key tilts it back and pins the ball, which is looked
 * up by name on each key event.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class MoveLeftCilinder : MonoBehaviour
{
    public object pelota;

    public void Update()
    {
        if (Input.GetKeyDown("left") || Input.GetKeyDown("z"))
        {
            GetComponent<AudioSource>().volume = GUISettingss.volumeFX;
            if (!GUISettingss.muteSound)
                GetComponent<AudioSource>().Play();
            if (RuntimeServices.ToBool(TriggerControlLeftTop.ballinleft))
            {
                object ballName = TriggerControlLeftTop.nameofball;
                if (!(ballName is string))
                    ballName = RuntimeServices.Coerce(ballName, typeof(string));
                GameObject ball = GameObject.Find((string)ballName);
                pelota = ball;
                Rigidbody ballBody = ball.GetComponent<Rigidbody>();

                // Reads transform.forward before the tilt below, so the push of speed 20 follows
                // the resting orientation.
                ballBody.velocity = ballBody.velocity - transform.forward * (float)20;

                FastControl.allowthru = true;

                Vector3 position = ballBody.position;
                // Advances the ball by a twentieth of its new velocity; a ball starting from rest
                // moves 1 unit back along forward.
                position += ballBody.velocity / 20;
                ballBody.position = position;
            }
            transform.Rotate((float)(-90), (float)0, (float)0);
        }
        if (Input.GetKeyUp("left") || Input.GetKeyUp("z"))
        {
            if (RuntimeServices.ToBool(TriggerControlLeftTop.ballinleft))
            {
                object ballName = TriggerControlLeftTop.nameofball;
                if (!(ballName is string))
                    ballName = RuntimeServices.Coerce(ballName, typeof(string));
                GameObject ball = GameObject.Find((string)ballName);
                pelota = ball;
                Rigidbody ballBody = ball.GetComponent<Rigidbody>();

                Vector3 position = ballBody.position;
                // On release the ball snaps to y 0 and z 0 and its Z velocity is cleared, while X
                // position and the other velocity components are kept.
                position.y = 0;
                position.z = 0;
                ballBody.position = position;

                Vector3 velocity = ballBody.velocity;
                velocity.z = 0;
                ballBody.velocity = velocity;
            }
            // Reverses the press tilt, so the object's orientation returns to rest only when each
            // press is matched by a release.
            transform.Rotate((float)90, (float)0, (float)0);
        }
    }
}
