/*
 * Plays an intro video with its audio, restores saved settings from PlayerPrefs, and checks the
 * stored email and key code against one of three license schemes before the chosen table scene
 * loads. Start launches the InitializeGame coroutine, which writes results into static fields on
 * GUIAbout and GUISettingss and into messageString, which OnGUI shows. After the license checks,
 * the coroutine fetches version strings and may download a data archive and write it to disk on
 * macOS or Windows players. Update loads the scene once video and audio end and allchecks is set,
 * or after fifteen seconds of game time unless a download is running.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class PlayIntroSound : MonoBehaviour
{
	
	public GUIStyle CustomText;
	public string messageString = "";
	public static string gameversion = "7.6.0.0";
	public object theresult;
	public static object theemail;
	public static object thecode;
	public MovieTexture MyVideoTexture;
	public static object publishedversion;
	public static object previousversion;
	public static object mayorversion;
	public static object publmayorversion;
	/// <summary>
	/// Static, so it persists across scene loads. It is set true only when no update download
	/// starts, and Update needs it to leave as soon as the media finishes.
	/// </summary>
	public static bool allchecks;
	/// <summary>
	/// True while an archive downloads, which holds back the fifteen-second fallback in Update from
	/// switching scenes mid-download.
	/// </summary>
	public bool updating;
	/// <summary>
	/// Written every 0.1 seconds during a download with the request's progress, from 0 to 1.
	/// </summary>
	private object upgprogress;
	// Use this for initialization
	public virtual void Start (){
		// Both flags are reset first, because allchecks is static and would otherwise carry a true
		// value over from an earlier load of this scene.
		updating=false;
		allchecks=false;
		StartCoroutine (InitializeGame());
	}
	public virtual IEnumerator InitializeGame (){
		string theaddress2;
		string thepaddress;
		string[] details2;
		object sMessage = null;
		object iD = null;
		object upgrade;
		string mac;
		string mac2;
		WWWForm form;
		WWW resultres;
		string mac3;
		string password;
		string[] details;
		int iD2 = 0;
		string mac4;
		WWWForm pform;
		WWW presultres;
		if (!MyVideoTexture.isPlaying){
			MyVideoTexture.Play();
			audio.Play();
		}
		gameversion = "7.6.0.0";
		// Each published value starts equal to its local one, so a failed fetch later leaves them
		// equal.
		publishedversion = gameversion;
		mayorversion = "5";
		publmayorversion = mayorversion;
		GUIAbout.coincharged = false;
		
		GUISettingss.volumeFX = PlayerPrefs.GetFloat("VolumeFX",1.0F);
		GUISettingss.volumeBG = PlayerPrefs.GetFloat("VolumeBG",0.5F);
		GUISettingss.selectionPlayers = PlayerPrefs.GetInt("Players", 0);
		GUISettingss.selectionTable = PlayerPrefs.GetInt("Table", 0);
		GUISettingss.muteSound = (PlayerPrefs.GetInt("MuteSound", 0)==1);
		GUISettingss.dynamicCamera = (PlayerPrefs.GetInt("DynamicCamera", 0)==1);
		GUISettingss.bigWindow = (PlayerPrefs.GetInt("BigWindow", 0)==1);
		GUISettingss.topCamera = (PlayerPrefs.GetInt("TopCamera", 1)==1);
		GUISettingss.fasterBall = (PlayerPrefs.GetInt("FasterBall", 0)==1);
		GUISettingss.ballTrail = (PlayerPrefs.GetInt("BallTrail",0)==1);
		GUISettingss.showInstructions = (PlayerPrefs.GetInt("ShowInstructions", 1)==1);
		// With the empty default, the length check below fails and the game stays locked.
		theemail = PlayerPrefs.GetString("Email","");
		thecode = PlayerPrefs.GetString("KeyCode","");
		yield return new WaitForSeconds(1);
		if ((((string)theemail).Length > 6)){
			// The key code is matched against generated passwords for "Subscription", then
			// "PayPerPlay", then "MacPinball". The first match picks the scheme.
			string thepassword2 = GUIAbout.generatePassword(theemail,"Subscription");
			if (Equals(thepassword2, thecode)){
				form = new WWWForm();
				form.AddField("id", "null");
				form.AddField("Key",(string)thecode);
				resultres = new WWW(GUIAbout.thesaddress, form);
				yield return resultres;
				if (!string.IsNullOrEmpty(resultres.error)){
					theresult = "Error";
				}
				else{
					theresult = resultres.text;
					if ((theresult != null) && !Equals(theresult, "")){
						// Strips "<br" and splits on '>'. For example, the reply
						// "x<br>A<br>B<br>C" becomes "x>A>B>C", which splits into x, A, B and C,
						// giving theresult "A", sMessage "B" and iD "C".
						theresult = ((string)theresult).Replace("<br","");
						details2 = ((string)theresult).Split(">"[0]);
						theresult = details2[1];
						sMessage = details2[2];
						iD = details2[3];
					}
				}
				// A single retry happens only when no reply text was set. It waits two seconds
				// after the request is created before waiting on the request itself.
				if ((theresult == null)){
					resultres = new WWW(GUIAbout.thesaddress, form);
					yield return new WaitForSeconds(2);
					yield return resultres;
					if (!string.IsNullOrEmpty(resultres.error)){
						theresult = "Error";
					}
					else{
						theresult = resultres.text;
						if ((theresult != null) && !Equals(theresult, "")){
							theresult = ((string)theresult).Replace("<br","");
							details2 = ((string)theresult).Split(">"[0]);
							theresult = details2[1];
							sMessage = details2[2];
							iD = details2[3];
						}
					}
				}
				if (Equals(theresult, "")){
					messageString = "This license is not registered \nas a previous purchase.";
				}
				if (Equals(theresult, "Error")){
					messageString = "Please connect your computer to the \nInternet to validate your subscription.";
				}
				upgrade = iD;
				mac = GUIAbout.getMacAddress();
				// The reply must equal GUIAbout.getMacAddress(). Then the fourth field decides:
				// "EXPIRED" shows a message, and "VALID" unlocks and stores the third field as the
				// expiration.
				if (Equals(theresult, mac) && Equals(upgrade, "EXPIRED")){
					messageString = "This subscription has expired.\nPlease visit www.quabetix.com to renew it.";
				}
				if (Equals(theresult, mac) && Equals(upgrade, "VALID")){
					GUIAbout.unlocked = true;
					GUIAbout.expiration = (string)sMessage;
				}
				// Any other non-null reply shows the another-computer message. "Unassigned" sets
				// no message and does not unlock.
				if (((theresult != null) && (!Equals(theresult, "Error") && (!Equals(theresult, mac) && (!Equals(theresult, "") && !Equals(theresult, "Unassigned")))))){
					messageString = "There is another computer \nregistered with this license.";
				}
			}
			else{
				// Coins reset to zero before any pay-per-play check, so every path that fails to
				// confirm coins leaves zero.
				GUIAbout.koins = 0;
				mac2 = GUIAbout.generatePassword(theemail,"PayPerPlay");
				if (Equals(mac2, thecode)){
					form = new WWWForm();
					form.AddField("id", "null");
					form.AddField("Key",(string)thecode);
					resultres = new WWW(GUIAbout.thepaddress, form);
					yield return resultres;
					if (!string.IsNullOrEmpty(resultres.error)){
						theresult = "Error";
					}
					else{
						theresult = resultres.text;
						if ((theresult != null) && !Equals(theresult, "")){
							theresult = ((string)theresult).Replace("<br","");
							details = ((string)theresult).Split(">"[0]);
							theresult = details[1];
							// The second field is the coin count, applied only when the first
							// field matches the GUIAbout.getMacAddress() value.
							iD2 = UnityBuiltins.parseInt(details[2]);
						}
					}
					if ((theresult == null)){
						resultres = new WWW(GUIAbout.thepaddress, form);
						yield return new WaitForSeconds(2);
						yield return resultres;
						if (!string.IsNullOrEmpty(resultres.error)){
							theresult = "Error";
						}
						else{
							theresult = resultres.text;
							if ((theresult != null) && !Equals(theresult, "")){
								theresult = ((string)theresult).Replace("<br","");
								details = ((string)theresult).Split(">"[0]);
								theresult = details[1];
								iD2 = UnityBuiltins.parseInt(details[2]);
							}
						}
					}
					if (Equals(theresult, "")){
						messageString = "This license is not registered \nas a previous purchase.";
					}
					if (Equals(theresult, "Error")){
						messageString = "Please connect your computer to the \nInternet to validate your game coins.";
					}
					mac3 = GUIAbout.getMacAddress();
					if (Equals(theresult, mac3)){
						GUIAbout.koins = iD2;
						// A count below 1, for example 0 or -3, is stored as 0 and the purchase
						// message is shown.
						if ((iD2 < 1)){
							messageString = "Your game coins are finished. Please visit \nwww.quabetix.com to purchase some more.";
							GUIAbout.koins = 0;
						}
					}
					if ((theresult != null) && (!Equals(theresult, "Error") && (!Equals(theresult, mac3) && (!Equals(theresult, "") && !Equals(theresult, "Unassigned"))))){
						messageString = "There is another computer \nregistered with this license.";
					}
				}
				else{
					password = GUIAbout.generatePassword(theemail,"MacPinball");
					if (!Equals(password, thecode)){
						GUIAbout.unlocked = false;
						messageString = "Email or KeyCode is not correct.";
					}
					else{
						// The dashboard player unlocks on a matching key alone, without a network
						// request.
						if ((Application.platform == RuntimePlatform.OSXDashboardPlayer)){
							GUIAbout.unlocked = true;
						}
						else{
							pform = new WWWForm();
							pform.AddField("id", "null");
							pform.AddField("Game","MacPinball");
							pform.AddField("Key",(string)thecode);
							presultres = new WWW(GUIAbout.themaddress, pform);
							yield return presultres;
							if (!string.IsNullOrEmpty(presultres.error)){
								theresult = "Error";
							}
							else{
								// In this scheme the whole reply text is compared as-is, with no
								// splitting.
								theresult = presultres.text;
							}
							if ((theresult == null)){
								presultres = new WWW(GUIAbout.themaddress, pform);
								yield return new WaitForSeconds(2);
								yield return presultres;
								if (!string.IsNullOrEmpty(presultres.error)){
									theresult = "Error";
								}
								else{
									theresult = presultres.text;
								}
							}
							if (Equals(theresult, "")){
								messageString = "This license is not registered \nas a previous purchase.";
								GUIAbout.unlocked = false;
							}
							// In this scheme a request error leaves the game unlocked, while an
							// empty reply locks it.
							if (Equals(theresult, "Error")){
								GUIAbout.unlocked = true;
							}
							mac4 = GUIAbout.getMacAddress();
							if (Equals(theresult, mac4)){
								GUIAbout.unlocked = true;
							}
							if ((theresult != null) && (!Equals(theresult, "Error") && (!Equals(theresult, mac4) && (!Equals(theresult, "") && !Equals(theresult, "Unassigned"))))){
								messageString = "There is another computer \nregistered with this license.";
								print(theresult);
								GUIAbout.unlocked = false;
							}
						}
					}
				}
			}
		}
		else{
			GUIAbout.unlocked = false;
		}
		// Each version fetch overwrites its static field only on success.
		resultres = new WWW("http://www.quabetix.com/MacPinball/downloads/version.txt");
		yield return resultres;
		if (string.IsNullOrEmpty(resultres.error)){
			publishedversion = resultres.text;
		}
		resultres = new WWW("http://www.quabetix.com/MacPinball/downloads/mayorversion.txt");
		yield return resultres;
		if (string.IsNullOrEmpty(resultres.error)){
			publmayorversion = resultres.text;
		}
		if ((Application.platform == RuntimePlatform.OSXPlayer)){
			resultres = new WWW("http://www.quabetix.com/MacPinball/downloads/preversion.txt");
			yield return resultres;
			if (string.IsNullOrEmpty(resultres.error)){
				previousversion = resultres.text;
			}
		}
		if ((!Equals(publishedversion, gameversion)&&(Equals(publmayorversion, mayorversion)&&(Application.platform == RuntimePlatform.OSXPlayer)))){
			updating = true;
			upgprogress = 0.0F;
			resultres = new WWW("http://www.quabetix.com/MacPinball/downloads/Data.zip");
			// Polls every 0.1 seconds instead of yielding on the request, so upgprogress keeps
			// changing while the download runs.
			while (!resultres.isDone){
				upgprogress = resultres.progress;
				yield return new WaitForSeconds(0.1F);
			}
			if (string.IsNullOrEmpty(resultres.error)){
				// The relative path resolves against the process working directory.
				System.IO.File.WriteAllBytes("Pinball.app/Contents/Data.zip", resultres.bytes);
			}
			else{
				print("Error");
			}
			// allchecks stays false on this path, so once updating is cleared the scene loads only
			// through the fifteen-second fallback in Update.
			if (string.IsNullOrEmpty(resultres.error)) messageString = "Update Installed. Changes will not take \nplace until you next run the Game.";
			updating = false;
			yield return new WaitForSeconds(2);
		}
		else{
			if ((!Equals(publishedversion, gameversion)&&(Equals(publmayorversion, mayorversion)&&(Application.platform == RuntimePlatform.WindowsPlayer)))){
				updating = true;
				upgprogress = 0.0F;
				resultres = new WWW("http://www.quabetix.com/MacPinball/downloads/WData.zip");
				while (!resultres.isDone){
					upgprogress = resultres.progress;
					yield return new WaitForSeconds(0.1F);
				}
				if (string.IsNullOrEmpty(resultres.error)){
					// Drops the last 16 characters of dataPath to reach its parent folder. For
					// example, "C:/Games/MacPinball_Data" becomes "C:/Games", and then
					// "C:\Games\MacPinball_Data\Data.zip" after the slashes are replaced.
					theaddress2 = (Application.dataPath).Substring((0), ((Application.dataPath).Length-16));
					theaddress2 = theaddress2.Replace("/","\\");
					thepaddress = theaddress2 + "\\MacPinball_Data\\Data.zip";
					System.IO.File.WriteAllBytes(thepaddress, resultres.bytes);
				}
				else{
					print("Error");
				}
				if (string.IsNullOrEmpty(resultres.error)) messageString = "Update Installed. Changes will not take \nplace until you next run the Game.";
				updating = false;
				yield return new WaitForSeconds(2);
			}
			else{
				// Reached only when neither update branch runs, which lets Update load the scene
				// once media playback ends.
				allchecks = true;
			}
		}
	}
	/// <summary>
	/// Set the static credentials directly. Nothing in this class calls them.
	/// </summary>
	public virtual void _EmailCallback ( string pref_string  ){
		theemail = pref_string;
	}
	public virtual void _KeyCodeCallback ( string pref_string  ){
		thecode = pref_string;
	}
	// Update is called once per frame
	public virtual void Update (){
		if ((!MyVideoTexture.isPlaying && (!audio.isPlaying && allchecks))){
			// The scene name is "Game" plus the saved table index, so index 2 loads "Game2".
			Application.LoadLevel(("Game" + GUISettingss.selectionTable));
		}
		// Time.time counts from game start, not from scene load. The fallback overwrites unlocked
		// using only the "MacPinball" scheme, which discards the subscription and coin results set
		// by the coroutine.
		if ((Time.time > 15)&&(updating==false)){
			GUIAbout.unlocked = false;
			string generatePassword = GUIAbout.generatePassword(theemail,"MacPinball");
			if (Equals(generatePassword, thecode)){
				GUIAbout.unlocked = true;
			}
			Application.LoadLevel(("Game" + GUISettingss.selectionTable));
		}
	}
	public virtual void OnGUI (){
		if ((Screen.width > 550)){
			// Screens wider than 550 pixels get a 600 by 400 box centered on screen. For example,
			// an 800 by 600 screen places it at (100, 100). Narrower screens get 400 by 266.
			GUI.Box(new Rect(((Screen.width/2)-300),((Screen.height/2)-200),600,400), MyVideoTexture);
		}
		else{
			GUI.Box(new Rect(((Screen.width/2)-200),((Screen.height/2)-(266/2)),400,266), MyVideoTexture);
		}
		GUI.Label(new Rect(((Screen.width/2)-100),((Screen.height/2)+130),350,50),messageString);
		// The notice and the button are anchored to the bottom of the main camera's pixel rect,
		// not to Screen.
		GUI.Label(new Rect(((Camera.main.pixelRect.width/2)-200),(Camera.main.pixelRect.height-110),400,200),"There is a totally new Pinball game for you to download. \nYou can keep this version and unlock the new one\nwith the same credentials.",CustomText);
		if (GUI.Button(new Rect(((Camera.main.pixelRect.width/2)-75),(Camera.main.pixelRect.height-50),150,40), "Download")){
			// Only the macOS and Windows players open a download page. On other platforms the
			// button does nothing.
			if ((Application.platform == RuntimePlatform.OSXPlayer)){
				Application.OpenURL("http://www.quabetix.com/Pinball/downloads/MacOSX/Pinball.zip");
			}
			if ((Application.platform == RuntimePlatform.WindowsPlayer)){
				Application.OpenURL("http://www.quabetix.com/Pinball/downloads/Windows/Pinball.zip");
			}
		}
	}
}
