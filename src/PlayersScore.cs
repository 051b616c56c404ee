/*
 * Shows the turn or result in a GUIText from the static turn value, which Start resets along with
 * both scores and gameover.
 */
using UnityEngine;

public class PlayersScore : MonoBehaviour {

	public static int turn;	
	public static object score1;
	public static object score2;
	public static bool gameover;
	
	
	void Start () {
		score1=0;
		score2=0;
		gameover=false;
		turn=1;
	}

	void Update () {
	if (GUISettingss.selectionPlayers==0) 
		{
			guiText.text=string.Empty;
		}
	else 
	{
		// Turn 1 or 2 shows that player, 3 or 4 shows player turn-2 as winner, and 5 overrides
		// with a tie.
		if ((turn<3))
			guiText.text="Player " + turn;
		else 
			guiText.text="Player " + (turn-2) +" is the Winner";
		if (turn==5)
			guiText.text="Tied Score";
		}
	}
	
}
