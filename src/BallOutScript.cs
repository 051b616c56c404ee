/*
 * Handles a ball falling into the drain trigger. It stops the ball, then checks coins, the unlock
 * flag and whether another ball sits in the launch trigger tracked by INITTriggerControl. Based on
 * that it moves a ball back into play, switches between the two players' turns, or ends the game
 * with a banner, a sound and a scene load. When a coin is still uncharged, checkPPPRegister is
 * started: it posts a key to a server, compares the reply with GUIAbout.getMacAddress() and
 * deducts one coin. All shared state sits in static fields of GUIAbout, PlayersScore, ScoreScript
 * and FastControl.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BallOutScript : MonoBehaviour
{
	public AudioClip Klax;
	public AudioClip Drama;
	public AudioClip Koin;
	public GameObject Ball1;
	public GameObject Ball2;
	public GameObject Ball3;
	public GameObject Ball12;
	public GameObject Ball22;
	public GameObject Ball32;
	public GameObject gameoverbanner;
	

	public virtual void  Start (){
		gameoverbanner = GameObject.Find("GameOver");
		gameoverbanner.active = false;
		// Resetting coincharged on each scene load means the first relaunch in this scene charges
		// a coin again.
		GUIAbout.coincharged =false;
	}

	/// <summary>
	/// The static flags are typed object, so null counts as false, a boxed bool gives its own value
	/// and any other object counts as true.
	/// </summary>
	private static bool IsTrue ( object value )
	{
		if (value == null) return false;
		if (value is bool) return (bool)value;
		return true;
	}

	public virtual IEnumerator OnTriggerEnter ( Collider  other  )
	{
		// The three assignments zero x, then y, then z, which leaves the entering body at rest.
		other.rigidbody.velocity = new Vector3(0, other.rigidbody.velocity.y, other.rigidbody.velocity.z);
		other.rigidbody.velocity = new Vector3(other.rigidbody.velocity.x, 0, other.rigidbody.velocity.z);
		other.rigidbody.velocity = new Vector3(other.rigidbody.velocity.x, other.rigidbody.velocity.y, 0);
		// Play continues only while the game is unlocked or at least one coin remains; otherwise
		// the last else shows game over and loads About.
		if (IsTrue(GUIAbout.unlocked) ||GUIAbout.koins>0)
		{
			if (IsTrue(INITTriggerControl.ballin))
			{
				// coincharged stays false until the charge request in checkPPPRegister succeeds,
				// so a charge that fails is tried again on the next drain.
				if (!IsTrue(GUIAbout.coincharged) && GUIAbout.koins>0) 
					StartCoroutine (checkPPPRegister()); 
				
				audio.clip = Klax; 
				audio.volume = GUISettingss.volumeFX; 
				if (!GUISettingss.muteSound) audio.Play(); 
	
				// The ball is looked up before the wait, using the name stored when it entered the
				// launch trigger, because leaving that trigger clears nameofball.
				GameObject pelota = GameObject.Find ((string)INITTriggerControl.nameofball);
				yield return new WaitForSeconds (3);
				// FastControl.allowthru is true only for the 0.2 seconds around the move to the
				// fixed start position.
				FastControl.allowthru = true;
				pelota.rigidbody.position = new Vector3(-1.6762f, pelota.rigidbody.position.y, pelota.rigidbody.position.z);
				pelota.rigidbody.position = new Vector3(pelota.rigidbody.position.x, 0.0911f, pelota.rigidbody.position.z);
				pelota.rigidbody.position = new Vector3(pelota.rigidbody.position.x, pelota.rigidbody.position.y, -0.8073f);
				yield return new WaitForSeconds (0.2f);
				FastControl.allowthru = false;
			}
			else	
			if  (GUISettingss.selectionPlayers==0 || GUISettingss.selectionPlayers==1 && object.Equals(PlayersScore.turn, 2))
			{
				PlayersScore.gameover = true;		 
				gameoverbanner.active = true;
				audio.clip = Drama; 
				audio.volume = GUISettingss.volumeFX; 
				if (!GUISettingss.muteSound) audio.Play(); 
				yield return new WaitForSeconds (audio.clip.length);
				if (GUISettingss.selectionPlayers==0) Application.LoadLevel ("Scores");
			}
			if  (GUISettingss.selectionPlayers==1) // Only when two players
			if (object.Equals(PlayersScore.turn, 2) && IsTrue(PlayersScore.gameover))
			{ 
				// Both scores are compared as doubles; for example score1 1200 against score2 800
				// sets turn 3 and shows 1200, and equal scores set turn 5.
				PlayersScore.score2 = ScoreScript.points;
				if (Convert.ToDouble(PlayersScore.score1)>Convert.ToDouble(PlayersScore.score2))
				{
					PlayersScore.turn = 3; // Winner 1 
					ScoreScript.points = PlayersScore.score1;
				}
				if (Convert.ToDouble(PlayersScore.score2)>Convert.ToDouble(PlayersScore.score1)) 
				{ 
					PlayersScore.turn = 4; 
					ScoreScript.points = PlayersScore.score2;
				}
				if (object.Equals(PlayersScore.score1, PlayersScore.score2)) PlayersScore.turn = 5;
				gameoverbanner.active = true;
				audio.clip = Drama; 
				audio.volume = GUISettingss.volumeFX; 
				if (!GUISettingss.muteSound)  audio.Play(); 
				yield return new WaitForSeconds (audio.clip.length);
				Application.LoadLevel ("Scores");
			}
			else
			if (object.Equals(PlayersScore.turn, 1)) 
			{
				// When turn 1 ends, player 1's points are saved, player 2's saved total becomes
				// the live score and the visible set of three balls is swapped.
				PlayersScore.score1 = ScoreScript.points;
				PlayersScore.turn = 2;
				ScoreScript.points = PlayersScore.score2;
				Ball1.active=false; Ball2.active=false; Ball3.active = false; 
				Ball12.active=true; Ball22.active=true; Ball32.active = true;
			}
			else 
			{ 
				// Any other turn value switches back to player 1 in the same way.
				PlayersScore.score2 = ScoreScript.points;
				PlayersScore.turn = 1; 
				ScoreScript.points = PlayersScore.score1;
				Ball12.active=false; Ball22.active=false; Ball32.active = false;
				Ball1.active=true; Ball2.active=true; Ball3.active = true;
			}
		} else 
		{
			// With no unlock and no coins, gameover is set only after the Drama clip has played,
			// just before About loads.
			gameoverbanner.active = true;
			audio.clip = Drama; 
			audio.volume = GUISettingss.volumeFX; 
			if (!GUISettingss.muteSound)  audio.Play(); 
			yield return new WaitForSeconds (audio.clip.length);	
			PlayersScore.gameover=true;
			Application.LoadLevel("About");
		}
	}
	
	/// <summary>
	/// Posts id and Key to GUIAbout.thepaddress, removes every "&lt;br" from the reply and splits
	/// it on '&gt;'. For example "x&lt;br&gt;AB&lt;br&gt;3" becomes parts x, AB and 3; part 1 is
	/// compared with the MAC address and part 2 is the coin count.
	/// </summary>
	public virtual IEnumerator checkPPPRegister ()
	{
		int tempkoins = 0;
		string theresult = null;
		WWWForm myform = new WWWForm();
		myform.AddField("id","null");myform.AddField("Key",Convert.ToString(PlayIntroSound.thecode));
		WWW macaddress_post = new WWW(GUIAbout.thepaddress,myform);
		yield return macaddress_post;
		string temp2;
		string[] lines;
		// A request error sets theresult to "Error" and skips the retry. A reply with fewer than
		// three parts, or a count that is not a number, throws and ends the coroutine.
		if(string.IsNullOrEmpty(macaddress_post.error) == false) theresult = "Error"; else 
		{
			theresult = macaddress_post.text;
			if (theresult != null && theresult!=string.Empty)
			{
				theresult = theresult.Replace("<br",string.Empty);
				lines = theresult.Split(">"[0]);
				theresult = lines[1];
				temp2 = (lines[2] as string);
				tempkoins = int.Parse(temp2);
			}	
		}	
		// theresult is still null only when the first request had no error but returned empty
		// text; in that case the same request is sent once more after 2 seconds.
		if (theresult==null) 
		{ 
			yield return new WaitForSeconds (2);
			macaddress_post = new WWW(GUIAbout.thepaddress,myform);
			yield return macaddress_post;
			if(string.IsNullOrEmpty(macaddress_post.error) == false) theresult = "Error"; else 
			{
				theresult = macaddress_post.text;
				if (theresult != null && theresult!=string.Empty)
				{
					theresult = theresult.Replace("<br",string.Empty);
					lines = theresult.Split(">"[0]);
					theresult = lines[1];
					temp2 = (lines[2] as string);
					tempkoins = int.Parse(temp2);
				}	
			}	
		}	
		string themacaddress =GUIAbout.getMacAddress();
		// Coins change only when part 1 equals the local MAC address; a count below 1 sets koins
		// to 0 without a second request.
		if (theresult==themacaddress)
			if (tempkoins<1)
				GUIAbout.koins = 0;
			else 
			{
				myform = new WWWForm();
				myform.AddField("id","null");myform.AddField("Key",Convert.ToString(PlayIntroSound.thecode));
				// The charge request goes to theppaddress with the same fields. On success, koins
				// becomes the server count minus one (3 becomes 2), and coincharged prevents
				// further charges this game.
				macaddress_post = new WWW(GUIAbout.theppaddress,myform);
				yield return macaddress_post;
				if(string.IsNullOrEmpty(macaddress_post.error) == true)
				{
					GUIAbout.koins = tempkoins - 1;
					GUIAbout.coincharged = true;
					audio.clip = Koin; 
					audio.volume = GUISettingss.volumeFX; 
					if (!GUISettingss.muteSound) audio.Play(); 
				}
			}
	}

}
