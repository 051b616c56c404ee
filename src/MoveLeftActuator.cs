/*
 * Drives a left paddle. Pressing the left arrow or Z plays the effect sound and turns this object
 * -60 degrees about Y. If TriggerControlLeft reports a ball in range, that ball is also launched
 * away from the ReferenceLeft object. Releasing the key turns the object back and nudges the ball.
 * The ball is found each time by the name stored in TriggerControlLeft.nameofball, and the
 * computed geometry is kept in the object-typed fields.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class MoveLeftActuator : MonoBehaviour
{
    public object leftactuated;
    public object pelota;
    public GameObject reference;
    public object newx;
    public object newy;
    public object newangle;
    public object fuerza;

    public void Start()
    {
        leftactuated = false;
    }

    public void Update()
    {
        if (Input.GetKeyDown("left") || Input.GetKeyDown("z"))
        {
            // Volume is read from the shared setting on every press, so a changed setting applies
            // on the next press; the sound plays even when no ball is in range.
            GetComponent<AudioSource>().volume = GUISettingss.volumeFX;
            if (!GUISettingss.muteSound)
                GetComponent<AudioSource>().Play();
            if (RuntimeServices.ToBool(TriggerControlLeft.ballinleft))
            {
                object ballName = TriggerControlLeft.nameofball;
                // The stored name is typed as object, so it is coerced to string before being
                // passed to GameObject.Find.
                if (!(ballName is string))
                    ballName = RuntimeServices.Coerce(ballName, typeof(string));
                GameObject ball = GameObject.Find((string)ballName);
                pelota = ball;
                reference = GameObject.Find("ReferenceLeft");
                Rigidbody ballBody = ball.GetComponent<Rigidbody>();

                // The gap from ball to reference in X and Y, with Y scaled by 1.4142, gives force
                // as its length and angle as its direction. Example: a gap of (1, 0) gives force 1
                // and angle 0, so velocity becomes z -15 and y 15, with x unchanged.
                newx = reference.transform.position.x - ballBody.position.x;
                newy = (reference.transform.position.y - ballBody.position.y) * 1.4142f;
                newangle = Mathf.Atan2((float)newy, (float)newx);
                fuerza = Mathf.Sqrt(Mathf.Pow((float)newx, (float)2) + Mathf.Pow((float)newy, (float)2));

                float force = (float)fuerza;
                float angle = (float)newangle;
                Vector3 velocity = ballBody.velocity;
                velocity.z = -15 * force * Mathf.Cos(angle);
                velocity.y = 15 * force * Mathf.Cos(angle);
                velocity.x = velocity.x - 20 * force * Mathf.Sin(angle);
                ballBody.velocity = velocity;

                FastControl.allowthru = true;

                Vector3 position = ballBody.position;
                // Moves the ball by a twentieth of its new velocity at once; with the example
                // velocity that shifts z by -0.75 and y by 0.75.
                position += ballBody.velocity / 20;
                ballBody.position = position;
            }
            // The turn happens whether or not a ball was hit, and the release branch reverses it
            // with +60.
            transform.Rotate((float)0, (float)(-60), (float)0);
        }

        if (Input.GetKeyUp("left") || Input.GetKeyUp("z"))
        {
            if (RuntimeServices.ToBool(TriggerControlLeft.ballinleft))
            {
                object ballName = TriggerControlLeft.nameofball;
                if (!(ballName is string))
                    ballName = RuntimeServices.Coerce(ballName, typeof(string));
                GameObject ball = GameObject.Find((string)ballName);
                pelota = ball;
                Rigidbody ballBody = ball.GetComponent<Rigidbody>();

                Vector3 position = ballBody.position;
                // On release the ball in range moves 0.5 down and 0.5 along +Z and gets a Z
                // velocity of 5, while its X and Y velocity are kept.
                position.y = position.y - 0.5f;
                position.z = position.z + 0.5f;
                ballBody.position = position;

                Vector3 velocity = ballBody.velocity;
                velocity.z = 5;
                ballBody.velocity = velocity;
            }
            transform.Rotate((float)0, (float)60, (float)0);
        }
    }
}
