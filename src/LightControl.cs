/*
 * When another collider enters the trigger, plays the attached sound unless muted, adds puntaje to
 * the linked score and lights lightObject for one second.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LightControl : MonoBehaviour
{
    public Light lightObject;

    public int puntaje;

    public ScoreScript score;

    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        audio.volume = GUISettingss.volumeFX;
        if (!GUISettingss.muteSound)
            audio.Play();
        score.AddToScore(puntaje);
        lightObject.enabled = true;
        // Unity runs this handler as a coroutine, so the wait doesn't stall the frame.
        yield return new WaitForSeconds(1);
        lightObject.enabled = false;
    }

    public virtual void Main()
    {
    }
}
