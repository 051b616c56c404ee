/*
 * Listens for a key press and release and, depending on the inverted flag, watches either the
 * right arrow and "/" or the left arrow and "z". On press it plays a sound effect (volume and mute
 * come from GUISettingss) and turns its own transform 60 degrees about Y. If the static
 * TriggerControlLeftTop.ballinleft flag is set, it also pushes the ball named by
 * TriggerControlLeftTop.nameofball away from the "ReferenceLeftTop" object and sets
 * FastControl.allowthru. On release it turns back and gives the ball a small fixed shift and z
 * velocity. All ball rigidbody access is late-bound, so each Vector3 component change is written
 * back explicitly.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class bj : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Typed object, so once Start runs it holds a boxed bool rather than a bool.
	/// </summary>
	public object leftactuated;

	/// <summary>
	/// Ball GameObject. It is looked up again by name on every press and release with a ball
	/// present, not cached, so it follows whatever name TriggerControlLeftTop.nameofball holds at
	/// that moment.
	/// </summary>
	public object pelota;

	/// <summary>
	/// Refreshed from the scene on each key-down that finds a ball. Its position is the point the
	/// offset to the ball is measured from.
	/// </summary>
	public UnityEngine.GameObject reference;

	/// <summary>
	/// Chooses the key pair Update watches: true selects right arrow and "/", false selects left
	/// arrow and "z".
	/// </summary>
	public bool inverted;

	/// <summary>
	/// Boxed float: reference x minus ball x, recomputed on each key-down with a ball.
	/// </summary>
	public object newx;

	/// <summary>
	/// Boxed float: reference y minus ball y, multiplied by 1.4142 before the angle and length are
	/// taken from it.
	/// </summary>
	public object newy;

	/// <summary>
	/// Boxed float angle in radians from Atan2(newy, newx).
	/// </summary>
	public object newangle;

	/// <summary>
	/// Boxed float length of the (newx, newy) vector.
	/// </summary>
	public object fuerza;

	public bj()
	{
	}

	public virtual void Start()
	{
		leftactuated = false;
	}

	/// <summary>
	/// Runs every frame. Within each branch the key-down block is checked before the key-up block,
	/// so if a key goes down and up in the same frame, the push is applied before the release
	/// shift.
	/// </summary>
	public virtual void Update()
	{
		// Both branches run the same steps. They differ only in which keys they read, and both
		// read the same TriggerControlLeftTop state and "ReferenceLeftTop" object.
		if (inverted)
		{
			// GetKeyDown is true only on the frame the key goes down, so this block runs once per
			// press. Pressing both keys of the pair in one frame still runs it once, because they
			// are joined with ||.
			if (UnityEngine.Input.GetKeyDown("right") || UnityEngine.Input.GetKeyDown("/"))
			{
				((UnityEngine.Component)this).audio.volume = GUISettingss.volumeFX;
				// The volume is assigned even when muted; only Play is skipped. The component must
				// have an AudioSource, or the audio access fails.
				if (!GUISettingss.muteSound)
				{
					((UnityEngine.Component)this).audio.Play();
				}
				// The flag is a late-bound object, so ToBool applies UnityScript truthiness rather
				// than requiring a real bool.
				if (RuntimeServices.ToBool(TriggerControlLeftTop.ballinleft))
				{
					bj bj = this;
					// The name is read as object and coerced to string only when it is not already
					// one, so GameObject.Find always gets a string.
					object obj = TriggerControlLeftTop.nameofball;
					if (!(obj is string))
					{
						obj = RuntimeServices.Coerce(obj, typeof(string));
					}
					// GameObject.Find returns null when no active object has this name, and the
					// rest of the block assumes a match.
					bj.pelota = UnityEngine.GameObject.Find((string)obj);
					// This object must exist in the scene; if Find returns null, reading
					// reference.transform on the next line throws.
					reference = UnityEngine.GameObject.Find("ReferenceLeftTop");
					newx = RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)reference.transform.position.x, (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "x"));
					newy = RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)reference.transform.position.y, (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "y")), (object)1.4142f);
					// When the ball sits exactly at the reference, both offsets are zero. Atan2
					// then gives 0 and fuerza is 0, so the z and y velocities below become 0 and x
					// velocity stays unchanged.
					newangle = UnityEngine.Mathf.Atan2(RuntimeServices.UnboxSingle(newy), RuntimeServices.UnboxSingle(newx));
					fuerza = UnityEngine.Mathf.Sqrt(UnityEngine.Mathf.Pow(RuntimeServices.UnboxSingle(newx), 2f) + UnityEngine.Mathf.Pow(RuntimeServices.UnboxSingle(newy), 2f));
					// fuerza times cos(newangle) reduces to newx, so velocity.z becomes -15 *
					// newx. Example: newx = 0.2 and a raw y offset of 0.1 give newy = 0.14142 and
					// fuerza ≈ 0.2449, with cos ≈ 0.8165, so velocity.z = -3.
					object obj2 = RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)(-15), fuerza), (object)UnityEngine.Mathf.Cos(RuntimeServices.UnboxSingle(newangle)));
					object obj3 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj4 = UnityRuntimeServices.GetProperty(obj3, "velocity");
					RuntimeServices.SetProperty(obj4, "z", obj2);
					// Velocity is a Vector3 struct, so GetProperty returns a boxed copy and
					// SetProperty changes only that copy. This call assigns the copy back to
					// rigidbody.velocity and the rigidbody back onto pelota; without it, the new
					// component is lost.
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj3, "velocity", obj4), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj3)});
					// Gives velocity.y the same size as z with the opposite sign: 15 * newx, which
					// is 3 in the example above.
					object obj5 = RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)15, fuerza), (object)UnityEngine.Mathf.Cos(RuntimeServices.UnboxSingle(newangle)));
					object obj6 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj7 = UnityRuntimeServices.GetProperty(obj6, "velocity");
					RuntimeServices.SetProperty(obj7, "y", obj5);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj6, "velocity", obj7), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj6)});
					// Reads the current velocity.x, which the two writes above do not touch, and
					// subtracts 20 * fuerza * sin(newangle), i.e. 20 * newy. In the example that
					// is 20 * 0.14142 ≈ 2.83, so an x velocity of 0 becomes about -2.83.
					object obj8 = RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "velocity"), "x"), (object)RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)20, fuerza), (object)UnityEngine.Mathf.Sin(RuntimeServices.UnboxSingle(newangle))));
					object obj9 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj10 = UnityRuntimeServices.GetProperty(obj9, "velocity");
					RuntimeServices.SetProperty(obj10, "x", obj8);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj9, "velocity", obj10), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj9)});
					// Static flag set on every key-down with a ball. Nothing in this class sets it
					// back to false.
					FastControl.allowthru = true;
					// Moves the ball by one twentieth of its velocity on each axis, so it must
					// follow the velocity writes. In the example x moves by about -0.1415, y by
					// 0.15 and z by -0.15.
					object obj11 = RuntimeServices.InvokeBinaryOperator("op_Addition", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "x"), (object)RuntimeServices.InvokeBinaryOperator("op_Division", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "velocity"), "x"), (object)20));
					object obj12 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj13 = UnityRuntimeServices.GetProperty(obj12, "position");
					RuntimeServices.SetProperty(obj13, "x", obj11);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj12, "position", obj13), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj12)});
					object obj14 = RuntimeServices.InvokeBinaryOperator("op_Addition", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "y"), (object)RuntimeServices.InvokeBinaryOperator("op_Division", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "velocity"), "y"), (object)20));
					object obj15 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj16 = UnityRuntimeServices.GetProperty(obj15, "position");
					RuntimeServices.SetProperty(obj16, "y", obj14);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj15, "position", obj16), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj15)});
					object obj17 = RuntimeServices.InvokeBinaryOperator("op_Addition", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "z"), (object)RuntimeServices.InvokeBinaryOperator("op_Division", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "velocity"), "z"), (object)20));
					object obj18 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj19 = UnityRuntimeServices.GetProperty(obj18, "position");
					RuntimeServices.SetProperty(obj19, "z", obj17);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj18, "position", obj19), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj18)});
				}
				((UnityEngine.Component)this).transform.Rotate(0f, -60f, 0f);
			}
			// Releasing the key undoes the press rotation with +60 degrees, so the transform
			// returns to its starting angle after a full press and release, whether or not a ball
			// was present.
			if (UnityEngine.Input.GetKeyUp("right") || UnityEngine.Input.GetKeyUp("/"))
			{
				// The release looks the ball up again but does not refresh reference or play a
				// sound.
				if (RuntimeServices.ToBool(TriggerControlLeftTop.ballinleft))
				{
					bj bj2 = this;
					object obj20 = TriggerControlLeftTop.nameofball;
					if (!(obj20 is string))
					{
						obj20 = RuntimeServices.Coerce(obj20, typeof(string));
					}
					bj2.pelota = UnityEngine.GameObject.Find((string)obj20);
					// Lowers the ball by 0.5 in y; the next step moves it 0.5 forward in z. Each
					// step reads the position anew after the previous write-back.
					object obj21 = RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "y"), (object)0.5f);
					object obj22 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj23 = UnityRuntimeServices.GetProperty(obj22, "position");
					RuntimeServices.SetProperty(obj23, "y", obj21);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj22, "position", obj23), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj22)});
					object obj24 = RuntimeServices.InvokeBinaryOperator("op_Addition", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "z"), (object)0.5f);
					object obj25 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj26 = UnityRuntimeServices.GetProperty(obj25, "position");
					RuntimeServices.SetProperty(obj26, "z", obj24);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj25, "position", obj26), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj25)});
					// Replaces whatever z velocity the press set with a fixed 5, leaving the x and
					// y velocity as they are.
					int num = 5;
					object obj27 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj28 = UnityRuntimeServices.GetProperty(obj27, "velocity");
					RuntimeServices.SetProperty(obj28, "z", num);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj27, "velocity", obj28), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj27)});
				}
				((UnityEngine.Component)this).transform.Rotate(0f, 60f, 0f);
			}
		}
		else
		{
			// Same steps as the inverted branch for the left arrow and "z". A change to the push
			// formulas, offsets or rotations needs to be made in both branches to keep the two
			// modes alike.
			if (UnityEngine.Input.GetKeyDown("left") || UnityEngine.Input.GetKeyDown("z"))
			{
				((UnityEngine.Component)this).audio.volume = GUISettingss.volumeFX;
				if (!GUISettingss.muteSound)
				{
					((UnityEngine.Component)this).audio.Play();
				}
				// Reads the same TriggerControlLeftTop flag and ball name as the inverted branch.
				if (RuntimeServices.ToBool(TriggerControlLeftTop.ballinleft))
				{
					bj bj3 = this;
					object obj29 = TriggerControlLeftTop.nameofball;
					if (!(obj29 is string))
					{
						obj29 = RuntimeServices.Coerce(obj29, typeof(string));
					}
					bj3.pelota = UnityEngine.GameObject.Find((string)obj29);
					// Same precondition as above: "ReferenceLeftTop" must exist or the next line
					// throws.
					reference = UnityEngine.GameObject.Find("ReferenceLeftTop");
					newx = RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)reference.transform.position.x, (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "x"));
					newy = RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)reference.transform.position.y, (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "y")), (object)1.4142f);
					newangle = UnityEngine.Mathf.Atan2(RuntimeServices.UnboxSingle(newy), RuntimeServices.UnboxSingle(newx));
					fuerza = UnityEngine.Mathf.Sqrt(UnityEngine.Mathf.Pow(RuntimeServices.UnboxSingle(newx), 2f) + UnityEngine.Mathf.Pow(RuntimeServices.UnboxSingle(newy), 2f));
					// Same formulas as above: z velocity becomes -15 * newx, y becomes 15 * newx,
					// and x drops by 20 * newy. Each is written back through
					// PropagateValueTypeChanges.
					object obj30 = RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)(-15), fuerza), (object)UnityEngine.Mathf.Cos(RuntimeServices.UnboxSingle(newangle)));
					object obj31 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj32 = UnityRuntimeServices.GetProperty(obj31, "velocity");
					RuntimeServices.SetProperty(obj32, "z", obj30);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj31, "velocity", obj32), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj31)});
					object obj33 = RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)15, fuerza), (object)UnityEngine.Mathf.Cos(RuntimeServices.UnboxSingle(newangle)));
					object obj34 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj35 = UnityRuntimeServices.GetProperty(obj34, "velocity");
					RuntimeServices.SetProperty(obj35, "y", obj33);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj34, "velocity", obj35), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj34)});
					object obj36 = RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "velocity"), "x"), (object)RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)20, fuerza), (object)UnityEngine.Mathf.Sin(RuntimeServices.UnboxSingle(newangle))));
					object obj37 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj38 = UnityRuntimeServices.GetProperty(obj37, "velocity");
					RuntimeServices.SetProperty(obj38, "x", obj36);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj37, "velocity", obj38), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj37)});
					// Set here too, and likewise never reset by this class.
					FastControl.allowthru = true;
					// Position nudge of velocity / 20 per axis; it depends on the velocity writes
					// above having run first.
					object obj39 = RuntimeServices.InvokeBinaryOperator("op_Addition", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "x"), (object)RuntimeServices.InvokeBinaryOperator("op_Division", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "velocity"), "x"), (object)20));
					object obj40 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj41 = UnityRuntimeServices.GetProperty(obj40, "position");
					RuntimeServices.SetProperty(obj41, "x", obj39);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj40, "position", obj41), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj40)});
					object obj42 = RuntimeServices.InvokeBinaryOperator("op_Addition", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "y"), (object)RuntimeServices.InvokeBinaryOperator("op_Division", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "velocity"), "y"), (object)20));
					object obj43 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj44 = UnityRuntimeServices.GetProperty(obj43, "position");
					RuntimeServices.SetProperty(obj44, "y", obj42);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj43, "position", obj44), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj43)});
					object obj45 = RuntimeServices.InvokeBinaryOperator("op_Addition", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "z"), (object)RuntimeServices.InvokeBinaryOperator("op_Division", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "velocity"), "z"), (object)20));
					object obj46 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj47 = UnityRuntimeServices.GetProperty(obj46, "position");
					RuntimeServices.SetProperty(obj47, "z", obj45);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj46, "position", obj47), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj46)});
				}
				((UnityEngine.Component)this).transform.Rotate(0f, -60f, 0f);
			}
			// Release for the left-hand keys; the +60 rotation balances the -60 applied on press.
			if (UnityEngine.Input.GetKeyUp("left") || UnityEngine.Input.GetKeyUp("z"))
			{
				if (RuntimeServices.ToBool(TriggerControlLeftTop.ballinleft))
				{
					bj bj4 = this;
					object obj48 = TriggerControlLeftTop.nameofball;
					if (!(obj48 is string))
					{
						obj48 = RuntimeServices.Coerce(obj48, typeof(string));
					}
					bj4.pelota = UnityEngine.GameObject.Find((string)obj48);
					// Same 0.5 drop in y and 0.5 shift in z as the inverted release.
					object obj49 = RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "y"), (object)0.5f);
					object obj50 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj51 = UnityRuntimeServices.GetProperty(obj50, "position");
					RuntimeServices.SetProperty(obj51, "y", obj49);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj50, "position", obj51), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj50)});
					object obj52 = RuntimeServices.InvokeBinaryOperator("op_Addition", (object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty((object)UnityRuntimeServices.GetProperty(pelota, "rigidbody"), "position"), "z"), (object)0.5f);
					object obj53 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj54 = UnityRuntimeServices.GetProperty(obj53, "position");
					RuntimeServices.SetProperty(obj54, "z", obj52);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj53, "position", obj54), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj53)});
					// Fixed z velocity of 5, replacing the value set on press.
					int num2 = 5;
					object obj55 = UnityRuntimeServices.GetProperty(pelota, "rigidbody");
					object obj56 = UnityRuntimeServices.GetProperty(obj55, "velocity");
					RuntimeServices.SetProperty(obj56, "z", num2);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(obj55, "velocity", obj56), new UnityRuntimeServices.MemberValueTypeChange(pelota, "rigidbody", obj55)});
				}
				((UnityEngine.Component)this).transform.Rotate(0f, 60f, 0f);
			}
		}
	}

	public virtual void Main()
	{
	}
}
