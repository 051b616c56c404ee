using UnityEngine;

/// <summary>
/// Barrier trigger: a ball reaching it is turned back (its velocity reversed) unless a flipper, kicker
/// or teleport has just set allowthru to let that launch through.
/// </summary>
[System.Serializable]
public class FastControl : MonoBehaviour {
	public static bool allowthru;

	public virtual void OnTriggerEnter ( Collider other ) {
		if (!allowthru && other.attachedRigidbody)
			other.attachedRigidbody.velocity = other.attachedRigidbody.velocity * -1;
	}
}
