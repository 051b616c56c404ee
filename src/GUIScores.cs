/*
 * Shows a high-score screen with a scrolling online list fetched over HTTP and a local top ten
 * kept in PlayerPrefs, and offers a posting form to a player whose score qualifies. Start loads
 * the ten local slots, merges in ScoreScript.points and starts getScores. getScores fills puntajes
 * with the server text and reads lastscore and secondscore from it. OnGUI compares the current
 * points against those two thresholds to decide whether to show the form; posting starts
 * postScore, sometimes postWinner, and a fresh getScores. The static selectionList, flipped by two
 * one-button grids, chooses between the online list and the local ten.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable()]
public class GUIScores : MonoBehaviour {
	/// <summary>
	/// Appended after name and score before hashing, so a request's hash can only be reproduced by
	/// a party holding the same key; it never appears in a URL itself.
	/// </summary>
	string secretKey;
	string addScoreUrl;
	string highscoreUrl;
	string addWinnerUrl;
	/// <summary>
	/// Text drawn in the online list. It is a status message while loading or after a failed
	/// request, otherwise the raw server response.
	/// </summary>
	public object puntajes;
	public string nameString;
	public Vector2 scrollViewVector;
	/// <summary>
	/// Number of response lines, used as the online list's height at 16 pixels per line; the
	/// default 3 gives a 48-pixel area before any scores arrive.
	/// </summary>
	public int linecount;
	public GUIStyle CustomTextBox;
	/// <summary>
	/// Score on the last line of the online list; beating it is what makes OnGUI show the posting
	/// form.
	/// </summary>
	public int lastscore;
	/// <summary>
	/// Score on the second line of the online list; a posted score above it also triggers
	/// postWinner.
	/// </summary>
	public int secondscore;
	/// <summary>
	/// Static, so the chosen tab is shared by every instance and persists for the life of the
	/// program. 0 shows the online list and 1 the local ten.
	/// </summary>
	public static int selectionList;
	string[] ScoresList;
	/// <summary>
	/// Late-bound array of ten local scores. The code keeps it sorted so index 0 holds the lowest
	/// and index 9 the highest.
	/// </summary>
	public object pscores;
	public GUISkin skinleft;
	public GUISkin skinright;
	public GUISkin skinrest;
	
	public GUIScores()
	{
		secretKey = "YOUR_SECRET_KEY";
		addScoreUrl = "http://www.pinball-scores.example/MacPinball/addscore.php?";
		highscoreUrl = "http://www.pinball-scores.example/MacPinball/display.php";
		addWinnerUrl = "http://www.pinball-scores.example/MacPinball/addwinner.php?";
		nameString = "Your Name";
		scrollViewVector = Vector2.zero;
		linecount = 3;
		// Until getScores succeeds, both thresholds stay at 100000, so the posting form needs more
		// than 100000 points, and postWinner needs the same.
		lastscore = 100000;
		secondscore = 100000;
		ScoresList = new string[] {
			"Global",
			"Local"
		};
	}
	
	/// <summary>
	/// The fetch is started first, but it only runs up to its first yield here, so the local list
	/// below is built while the request is still in flight.
	/// </summary>
	public virtual void Start()
	{
		StartCoroutine(getScores());
		// Slots 0 to 9 are read from the keys MyScore0 to MyScore9; a missing key reads as 0, so a
		// fresh install starts with ten zeros.
		pscores = new UnityScript.Lang.Array();
		RuntimeServices.SetSlice((object) this, "pscores", new object[] {
			0,
			PlayerPrefs.GetInt("MyScore0", 0)
		});
		RuntimeServices.SetSlice((object) this, "pscores", new object[] {
			1,
			PlayerPrefs.GetInt("MyScore1", 0)
		});
		RuntimeServices.SetSlice((object) this, "pscores", new object[] {
			2,
			PlayerPrefs.GetInt("MyScore2", 0)
		});
		RuntimeServices.SetSlice((object) this, "pscores", new object[] {
			3,
			PlayerPrefs.GetInt("MyScore3", 0)
		});
		RuntimeServices.SetSlice((object) this, "pscores", new object[] {
			4,
			PlayerPrefs.GetInt("MyScore4", 0)
		});
		RuntimeServices.SetSlice((object) this, "pscores", new object[] {
			5,
			PlayerPrefs.GetInt("MyScore5", 0)
		});
		RuntimeServices.SetSlice((object) this, "pscores", new object[] {
			6,
			PlayerPrefs.GetInt("MyScore6", 0)
		});
		RuntimeServices.SetSlice((object) this, "pscores", new object[] {
			7,
			PlayerPrefs.GetInt("MyScore7", 0)
		});
		RuntimeServices.SetSlice((object) this, "pscores", new object[] {
			8,
			PlayerPrefs.GetInt("MyScore8", 0)
		});
		RuntimeServices.SetSlice((object) this, "pscores", new object[] {
			9,
			PlayerPrefs.GetInt("MyScore9", 0)
		});
		// Sorting puts the smallest score at index 0, which is the slot the next check compares
		// against.
		UnityRuntimeServices.Invoke(pscores, "Sort", new object[] {}, typeof(MonoBehaviour));
		// A new score replaces the current lowest only if it beats it. Example: stored scores 0 to
		// 900 and 5000 points, so 5000 replaces slot 0, the re-sort moves it to index 9, and it is
		// drawn as rank 1.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", ScoreScript.points, RuntimeServices.GetSlice((object) this, "pscores", new object[] {
			0
		})))) {
			RuntimeServices.SetSlice((object) this, "pscores", new object[] {
				0,
				ScoreScript.points
			});
			UnityRuntimeServices.Invoke(pscores, "Sort", new object[] {}, typeof(MonoBehaviour));
			// All ten slots are written back because the re-sort can shift every index, not just
			// the one that was replaced.
			PlayerPrefs.SetInt("MyScore0", RuntimeServices.UnboxInt32(RuntimeServices.GetSlice((object) this, "pscores", new object[] {
				0
			})));
			PlayerPrefs.SetInt("MyScore1", RuntimeServices.UnboxInt32(RuntimeServices.GetSlice((object) this, "pscores", new object[] {
				1
			})));
			PlayerPrefs.SetInt("MyScore2", RuntimeServices.UnboxInt32(RuntimeServices.GetSlice((object) this, "pscores", new object[] {
				2
			})));
			PlayerPrefs.SetInt("MyScore3", RuntimeServices.UnboxInt32(RuntimeServices.GetSlice((object) this, "pscores", new object[] {
				3
			})));
			PlayerPrefs.SetInt("MyScore4", RuntimeServices.UnboxInt32(RuntimeServices.GetSlice((object) this, "pscores", new object[] {
				4
			})));
			PlayerPrefs.SetInt("MyScore5", RuntimeServices.UnboxInt32(RuntimeServices.GetSlice((object) this, "pscores", new object[] {
				5
			})));
			PlayerPrefs.SetInt("MyScore6", RuntimeServices.UnboxInt32(RuntimeServices.GetSlice((object) this, "pscores", new object[] {
				6
			})));
			PlayerPrefs.SetInt("MyScore7", RuntimeServices.UnboxInt32(RuntimeServices.GetSlice((object) this, "pscores", new object[] {
				7
			})));
			PlayerPrefs.SetInt("MyScore8", RuntimeServices.UnboxInt32(RuntimeServices.GetSlice((object) this, "pscores", new object[] {
				8
			})));
			PlayerPrefs.SetInt("MyScore9", RuntimeServices.UnboxInt32(RuntimeServices.GetSlice((object) this, "pscores", new object[] {
				9
			})));
		}
	}
	
	/// <summary>
	/// Sends one score as a GET request and waits for it to finish. Only a failure is reported, by
	/// replacing puntajes with a message; a success leaves the displayed list unchanged.
	/// </summary>
	public virtual IEnumerator postScore(object name, object score)
	{
		// The hash covers the raw name followed by the score and the key, while the URL carries
		// the escaped name, so the receiving side has to hash the decoded value.
		string hash = Md5.Md5Sum((RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", name, score), secretKey)));
		object highscore_url = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(
			addScoreUrl, "name="), WWW.EscapeURL((string) RuntimeServices.Coerce(name, typeof(string)))), "&score="), score), "&hash="), hash);
		WWW hs_post = new WWW((string) RuntimeServices.Coerce(highscore_url, typeof(string)));
		yield return hs_post;
		// An empty or null error string counts as success.
		if (!(String.IsNullOrEmpty(hs_post.error))) {
			puntajes = "You need to be connected to the \nInternet to post your score.";
		}
	}
	
	/// <summary>
	/// Like postScore, but it also sends an escaped email address; the email is not part of the
	/// hash. The coroutine ends once the request completes, and its response is not read.
	/// </summary>
	public virtual IEnumerator postWinner(object email, object name, object score)
	{
		string hash = Md5.Md5Sum((RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", name, score), secretKey)));
		object winscore_url = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(addWinnerUrl, "email="), WWW.EscapeURL((string) RuntimeServices.Coerce(email, typeof(string)))), "&name="), WWW.EscapeURL((string) RuntimeServices.Coerce(name, typeof(string)))), "&score="), score), "&hash="), hash);
		WWW hs_post = new WWW((string) RuntimeServices.Coerce(winscore_url, typeof(string)));
		yield return hs_post;
	}
	
	/// <summary>
	/// Fetches the online list and derives the two thresholds. It is started from Start and again
	/// after every post, and each run sets puntajes back to the loading text first.
	/// </summary>
	public virtual IEnumerator getScores()
	{
		// The loading message also stays on screen if the request never completes.
		puntajes = "Loading Scores";
		WWW hs_get = new WWW(highscoreUrl);
		yield return hs_get;
		if (!(String.IsNullOrEmpty(hs_get.error))) {
			puntajes = "You need to be connected to the \nInternet to get the scores list.";
		} else {
			puntajes = hs_get.text;
			// The response is expected to end with a newline, which leaves an empty final element.
			// Example: "a 500\nb 300\nc 100\n" splits into four parts, giving linecount 3.
			object lines = UnityRuntimeServices.Invoke(puntajes, "Split", new object[] {
				"\n"[0]
			}, typeof(MonoBehaviour));
			linecount = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(lines, "length"), 1));
			// lines[linecount - 1] is the last non-empty line ("c 100" in the example). Its final
			// space-separated word is taken as the score, so lastscore becomes 100.
			object words = UnityRuntimeServices.Invoke((RuntimeServices.GetSlice(lines, "", new object[] {
				(linecount - 1)
			})), "Split", new object[] {
				" "[0]
			}, typeof(MonoBehaviour));
			object wordcount = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(words, "length"), 1);
			lastscore = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke((typeof(UnityBuiltins)), "parseInt", new object[] {
				RuntimeServices.GetSlice(words, "", new object[] {
					wordcount
				})
			}, typeof(MonoBehaviour)));
			// With more than two elements there is at least a second entry. Its last word ("300"
			// for "b 300") becomes secondscore; otherwise the previous value is kept.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(lines, "length"), 2))) {
				secondscore = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke((typeof(UnityBuiltins)), "parseInt", new object[] {
					RuntimeServices.GetSlice((RuntimeServices.Invoke((RuntimeServices.GetSlice(lines, "", new object[] {
						1
					})), "Split", new object[] {
						" "[0]
					})), "", new object[] {
						RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty((RuntimeServices.Invoke((RuntimeServices.GetSlice(lines, "", new object[] {
							1
						})), "Split", new object[] {
							" "[0]
						})), "length"), 1)
					})
				}, typeof(MonoBehaviour)));
			}
		}
	}
	
	/// <summary>
	/// Runs for every GUI event, so all of this layout and every threshold check is re-evaluated
	/// continuously.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.skin = skinrest;
		// The form appears only while the score hasn't been posted, is positive, beats the last
		// online entry, and the player is unlocked or has koins left; otherwise the current list's
		// heading is shown instead.
		if (!RuntimeServices.ToBool(ScoreScript.posted) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", ScoreScript.points, 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", ScoreScript.points, lastscore)) && (RuntimeServices.ToBool(GUIAbout.unlocked) || GUIAbout.koins > 0)) {
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 110), (Screen.height / 2 - 210), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "                    Your Score: ", ScoreScript.points), "\nWrite in your name and post your score")
			}, typeof(MonoBehaviour));
			nameString = GUI.TextField(new Rect((int)(Screen.width / 2 - 110), (int)(Screen.height / 2 - 170), (int)(180), (int)(30)), nameString);
			// Posting is refused while the field still holds the default text, so the player has
			// to type a name first.
			if (GUI.Button(
				new Rect((int)(Screen.width / 2 + 75), (int)(Screen.height / 2 - 170), (int)(40), (int)(30)), "Post") && nameString != "Your Name") {
				string newName = nameString;
				// Names longer than 19 characters are cut to their first 19 before hashing and
				// sending.
				if (nameString.Length > 19)
				{
					newName = nameString.Substring(0, 19);
				}
				StartCoroutine(postScore(newName, ScoreScript.points));
				// Setting the flag straight away hides the form on the next GUI pass, so a second
				// click can't post the same score twice.
				ScoreScript.posted = true;
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", ScoreScript.points, secondscore)))
				{
					StartCoroutine(postWinner(PlayIntroSound.theemail, newName, ScoreScript.points));
				}
				// The refresh starts in the same frame as the post and runs alongside it, not
				// after it has finished.
				StartCoroutine(getScores());
			}
		} else {
			if (selectionList == 0)
				GUI.Label(
					new Rect((Screen.width / 2 - 110), (Screen.height / 2 - 170), (float)(400), (float)(400 / 10)), "                  Top 100 Scores");
			else
				GUI.Label(
					new Rect((Screen.width / 2 - 110), (Screen.height / 2 - 130), (float)(400), (float)(400 / 10)), "                  Top 10 Scores");
		}
		if (selectionList == 0) {
			// The inner content rectangle is sized from linecount, so the scroll range grows with
			// the number of lines the server returned.
			scrollViewVector = GUI.BeginScrollView(new Rect((int)(Screen.width / 2 - 110), (int)(Screen.height / 2 - 130), (int)(220), (int)(250)), scrollViewVector, new Rect((int)(0), (int)(0), 200, (int)(linecount * 16)));
			GUI.TextArea(new Rect((int)(0), (int)(0), (int)(200), (int)(linecount * 16)), (string) RuntimeServices.Coerce(puntajes, typeof(string)), CustomTextBox);
			GUI.EndScrollView();
		} else {
			// Padding source of 17 spaces. Substring(1, n) is always at most 14 long, so it stays
			// within range.
			string top = "                 ";
			int adjust = 150;
			// Rank 1 shows index 9, the highest score. The padding is 14 minus twice the digit
			// count: 12345 gets 4 spaces, 0 gets 12, and any score of seven or more digits gets
			// none. Each following row sits 15 pixels lower.
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 50), (Screen.height / 2 - 240 + adjust), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition("1.        ", top.Substring(1, Mathf.Max(0, 14 - RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					9
				}).ToString().Length * 2))), RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					9
				}))
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 50), (Screen.height / 2 - 225 + adjust), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition("2.        ", top.Substring(1, Mathf.Max(0, 14 - RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					8
				}).ToString().Length * 2))), RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					8
				}))
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 50), (Screen.height / 2 - 210 + adjust), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition("3.        ", top.Substring(1, Mathf.Max(0, 14 - RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					7
				}).ToString().Length * 2))), RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					7
				}))
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 50), (Screen.height / 2 - 195 + adjust), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition("4.        ", top.Substring(1, Mathf.Max(0, 14 - RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					6
				}).ToString().Length * 2))), RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					6
				}))
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 50), (Screen.height / 2 - 180 + adjust), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition("5.        ", top.Substring(1, Mathf.Max(0, 14 - RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					5
				}).ToString().Length * 2))), RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					5
				}))
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 50), (Screen.height / 2 - 165 + adjust), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition("6.        ", top.Substring(1, Mathf.Max(0, 14 - RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					4
				}).ToString().Length * 2))), RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					4
				}))
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 50), (Screen.height / 2 - 150 + adjust), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition("7.        ", top.Substring(1, Mathf.Max(0, 14 - RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					3
				}).ToString().Length * 2))), RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					3
				}))
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 50), (Screen.height / 2 - 135 + adjust), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition("8.        ", top.Substring(1, Mathf.Max(0, 14 - RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					2
				}).ToString().Length * 2))), RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					2
				}))
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 50), (Screen.height / 2 - 120 + adjust), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition("9.        ", top.Substring(1, Mathf.Max(0, 14 - RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					1
				}).ToString().Length * 2))), RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					1
				}))
			}, typeof(MonoBehaviour));
			// Rank 10 shows index 0 and pads from 13 instead of 14, one space less than the rows
			// above it.
			UnityRuntimeServices.Invoke((typeof(GUI)), "Label", new object[] {
				new Rect((Screen.width / 2 - 50), (Screen.height / 2 - 105 + adjust), (float)(400), (float)(400 / 10)),
				RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition("10.       ", top.Substring(1, Mathf.Max(0, 13 - RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					0
				}).ToString().Length * 2))), RuntimeServices.GetSlice((object) this, "pscores", new object[] {
					0
				}))
			}, typeof(MonoBehaviour));
		}
		// The two grids each have a single button and together act as a two-state toggle. The left
		// one returns 0 when clicked and otherwise passes selectionList through unchanged.
		GUI.skin = skinleft;
		selectionList = GUI.SelectionGrid(new Rect(Screen.width / 2 - 80, Camera.main.pixelRect.height - 30, (int)(80), (int)(30)), selectionList, new string[] {
			ScoresList[0]
		}, 1);
		GUI.skin = skinright;
		// Offset by one so index 0 means "Local". From 1, 1-1=0 returns 0 and gives 1 again. From
		// 0, -1 comes back as -1 and gives 0, unless clicked, which gives 0+1=1. The order matters
		// because this call reads what the left grid just wrote.
		selectionList = 1 + GUI.SelectionGrid(new Rect(Screen.width / 2, Camera.main.pixelRect.height - 30, (int)(80), (int)(30)), selectionList - 1, new string[] {
			ScoresList[1]
		}, 1);
	}
}
