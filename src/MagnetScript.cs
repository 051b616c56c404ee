/*
 * Holds any rigidbody that enters the trigger at this object's position with gravity off. After
 * more than one second it launches the body toward a paired object, found by name, and restores
 * gravity.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MagnetScript : MonoBehaviour
{
    /// <summary>
    /// Time.time at the last entry; being an object, the delay test below runs through Boo runtime
    /// operators.
    /// </summary>
    public object timereference;

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.attachedRigidbody)
        {
            other.attachedRigidbody.useGravity = false;
            other.attachedRigidbody.position = transform.position;
            timereference = Time.time;
        }
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (other.attachedRigidbody)
        {
            // Pinning the position every step keeps the body at the centre while gravity is off.
            other.attachedRigidbody.position = transform.position;
            audio.volume = GUISettingss.volumeFX;
            // Started only when not already playing, so the clip is not restarted every step.
            if (!GUISettingss.muteSound && !audio.isPlaying)
                audio.Play();
            // True once over a second has passed since entry: entered at 5.0, this fires on any
            // step after 6.0.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Time.time,
                RuntimeServices.InvokeBinaryOperator("op_Addition", timereference, 1))))
            {
                if (name == "Sphere1")
                {
                    var obj = GameObject.Find("Sphere11");
                    // Velocity is 30 times the offset to the target, so a target 2 units away
                    // gives speed 60.
                    other.attachedRigidbody.velocity = 30*(obj.transform.position - other.attachedRigidbody.position);
                    other.attachedRigidbody.position = obj.transform.position;
                }
                if (name == "Sphere2")
                {
                    var obj = GameObject.Find("Sphere22");
                    other.attachedRigidbody.velocity = 30*(obj.transform.position - other.attachedRigidbody.position);
                    other.attachedRigidbody.position = obj.transform.position;
                }
                if (name == "Sphere3")
                {
                    var obj = GameObject.Find("Sphere33");
                    other.attachedRigidbody.velocity = 30*(obj.transform.position - other.attachedRigidbody.position);
                    other.attachedRigidbody.position = obj.transform.position;
                }
                if (name == "Sphere4")
                {
                    var obj = GameObject.Find("Sphere44");
                    other.attachedRigidbody.velocity = 30*(obj.transform.position - other.attachedRigidbody.position);
                    other.attachedRigidbody.position = obj.transform.position;
                }
                // Gravity is restored even if no target name matched.
                other.attachedRigidbody.useGravity = true;
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        // Restores gravity when the body leaves before the delay ran out.
        if (other.attachedRigidbody)
            other.attachedRigidbody.useGravity = true;
    }

    public virtual void Main()
    {
    }
}
