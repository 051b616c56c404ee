/*
 * Walks the menu screens the way a player does and checks what they draw, store and send. Settings
 * toggled in one run are saved to PlayerPrefs on quit and read back by the next intro. The score
 * screens merge the current score into a local top ten and post it with an MD5 check value. The
 * About screen validates its form and locks the game again on a key chord.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void NavigationBarLoadsEachScreenAndQuittingSavesTheSettingsForTheNextIntro()
    {
        using var play = new Play();
        // Screen names on the navigation bar double as button labels, so each click loads the
        // screen of that name and the following show prints its controls.
        var output = play.Run("wait 0.1\nshow\nclick Settings\nshow\nclick Dynamic Camera\nclick Mute Sound\nclick Big Window\nclick Scores\nshow\n" +
                              "click About\nshow\nclick Game\nshow\nquit", "Game0");
        Assert.Contains("Button: New Game", output);
        Assert.Contains("SelectionGrid: Settings = 0", output);
        Assert.Contains("SelectionGrid: Scores = 0", output);
        Assert.Contains("SelectionGrid: About = 0", output);
        // Carriage returns are dropped so the match works whatever line ending the output uses.
        Assert.Contains("Button: Game\n", output.Replace("\r", ""));
        // After the return to the table, the output ends with that scene's dump and the quit; the
        // Players text is empty because one player is selected.
        Assert.EndsWith("Loaded scene Game0\nScene Game0\n  Button: New Game\n  Button: Settings\n  Button: Scores\n  Button: About\n" +
                        "  GUIText Score: Score: 0\n  GUIText Players: \nQuit\n", output.Replace("\r", ""));
        Assert.Equal(1, PlayerPrefs.GetInt("DynamicCamera"));
        // With Big Window on, quitting saves a window 573 wide and 860 high.
        Assert.Equal(860, PlayerPrefs.GetInt("Screenmanager Resolution Height"));
        Assert.Equal(573, PlayerPrefs.GetInt("Screenmanager Resolution Width"));

        // Clearing the statics before running the intro shows that the values come back from
        // PlayerPrefs, not from memory.
        GUISettingss.dynamicCamera = false; GUISettingss.muteSound = false;
        play.Run("wait 0.5");
        Assert.True(GUISettingss.dynamicCamera);
        Assert.True(GUISettingss.muteSound);
        Assert.True(GUISettingss.bigWindow);

        // Turning Big Window off from the Settings scene saves the 400 by 600 window instead.
        play.Run("click Big Window\nquit", "Settings");
        Assert.Equal(600, PlayerPrefs.GetInt("Screenmanager Resolution Height"));
        Assert.Equal(400, PlayerPrefs.GetInt("Screenmanager Resolution Width"));
    }

    [Fact]
    public void EachSettingsControlChangesItsSettingAndTheTablesFollow()
    {
        using var play = new Play();
        // type sets a named control to a value; each click flips a toggle or picks a grid entry by
        // its label.
        var output = play.Run("wait 0.1\ntype volumeFX=0.3\ntype volumeBG=0\nclick Two Players\nclick Table 4\nclick Mute Sound\n" +
                              "click Dynamic Camera\nclick Top Camera\nclick Faster Ball\nclick Ball Trail\nclick Big Window\n" +
                              "click Show Instructions\nshow\nclick Game\nwait 0.1\nshow\nshow Instructions\nshow Main Camera\nshow Trail1", "Settings");
        Assert.Contains("SelectionGrid: One Player | Two Players = 1", output);
        // Grid values are zero-based: Table 4 is index 3, and the game then loads scene Game3.
        Assert.Contains("SelectionGrid: Table 1 | Table 2 | Table 3 | Table 4 | Table 5 = 3", output);
        Assert.Equal((0.3f, 0f, 1, 3), (GUISettingss.volumeFX, GUISettingss.volumeBG, GUISettingss.selectionPlayers, GUISettingss.selectionTable));
        Assert.Equal((true, true, false, true, true, true, false), (GUISettingss.muteSound, GUISettingss.dynamicCamera, GUISettingss.topCamera,
            GUISettingss.fasterBall, GUISettingss.ballTrail, GUISettingss.bigWindow, GUISettingss.showInstructions));
        Assert.Contains("Loaded scene Game3", output);
        Assert.Contains("GUIText Players: Player 1", output);
        Assert.Contains("Instructions: active False", output);
        // Dynamic camera on with top camera off gives the 40-degree view, and fasterBall raises
        // timeScale to 1.25.
        Assert.Contains("field of view 40", output);
        Assert.Contains("Trail1: active True", output);
        Assert.Equal(1.25f, Time.timeScale);
    }

    [Fact]
    public void ScoresShowTheGlobalListAndTheLocalTopTenAndPostBehindTheCheck()
    {
        using var play = new Play();
        play.Serve("www.pinball-scores.example/MacPinball/display.php", "1. Alice 50000\n2. Bob 40000\n3. Carol 1000\n");
        // The local scores start as 100, 200, and so on up to 1000, in MyScore0 through MyScore9.
        for (var i = 0; i < 10; i++) PlayerPrefs.SetInt("MyScore" + i, 100 * (i + 1));
        // The cannon gives 5000 points. The Global list reads Loading Scores until the served list
        // arrives, and the Local view shows the new score first.
        var output = play.Run("wait 0.1\nenter CannonBall Ball1\nwait 0.2\nclick Scores\nshow\nwait 0.1\nshow\nclick Local\nwait 0.1\nshow", "Game0");
        Assert.Contains("TextArea: Loading Scores", output);
        Assert.Contains("TextArea: 1. Alice 50000\n2. Bob 40000", output.Replace("\r", ""));
        Assert.Contains("Label:                   Top 10 Scores", output);
        Assert.Contains("Label: 1." + new string(' ', 14) + "5000", output);
        // 5000 ends up in MyScore9 and MyScore0 now holds 200, so the lowest entry, 100, has
        // dropped out of the ten.
        Assert.Equal(5000, PlayerPrefs.GetInt("MyScore9"));
        Assert.Equal(200, PlayerPrefs.GetInt("MyScore0"));
        // While the game is locked, the screen offers no Post button.
        Assert.DoesNotContain("Post", output);

        GUIAbout.unlocked = true;
        ScoreScript.points = 45000;
        output = play.Run("wait 0.1\nshow\ntype Your Name=Bob\nclick Post\nwait 0.1", "Scores");
        Assert.Contains("Your Score: 45000", output);
        // The check value is the lowercase hex MD5 of the name, the score and a fixed key, joined
        // in that order; both posts carry it.
        var hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("Bob45000YOUR_SECRET_KEY"))).ToLowerInvariant();
        Assert.Contains("GET http://www.pinball-scores.example/MacPinball/addscore.php?name=Bob&score=45000&hash=" + hash, play.Requests);
        // The score post and the winner post are both sent, and the winner post's email parameter
        // is empty here.
        Assert.Contains("GET http://www.pinball-scores.example/MacPinball/addwinner.php?email=&name=Bob&score=45000&hash=" + hash, play.Requests);

        play.Offline();
        // With the server stopped, the Global list shows the connection message instead of scores.
        output = play.Run("wait 0.1\nclick Global\nwait 0.1\nshow", "Scores");
        Assert.Contains("TextArea: You need to be connected to the \nInternet to get the scores list.", output.Replace("\r", ""));
    }

    [Fact]
    public void AboutChecksTheFormRefusesAWrongKeyOpensItsLinksAndCmdLLocks()
    {
        using var play = new Play();
        // The first pair fails the form's own check. The second pair looks valid and is sent, and
        // the licence server's empty answer rejects it.
        var output = play.Run("wait 0.1\nshow\ntype email=ab\ntype keycode=123\nclick Unlock\nwait 0.1\nshow\ntype email=player@example.com\n" +
                              "type keycode=0123456789abcdef0123456789abcdef\nclick Unlock\nwait 0.1\nshow\nclick Buy Now\nclick Email\nclick Website\n" +
                              "click SLA\nclick Support", "About");
        Assert.Contains("TextField [email]: Email", output);
        Assert.Contains("TextField [keycode]: Key Code", output);
        Assert.Contains("Label: Please fill in each field with a valid email address and key code.", output);
        Assert.Contains("Label: Invalid Email or Key Code. Please check and try again.", output);
        // Each of the five buttons opens its link through OpenURL.
        foreach (var url in new[] { "http://www.quabetix.example/MacPinball/index.html", "mailto:info@quabetix.example", "http://www.quabetix.example/",
                     "http://www.quabetix.example/License/License.html", "http://www.quabetix.example/Support/index.html" })
            Assert.Contains("OpenURL " + url, output);
        Assert.False(GUIAbout.unlocked);

        GUIAbout.unlocked = true;
        // Holding left cmd and pressing L locks the game, so the thank-you view gives way to the
        // email and key code form again.
        output = play.Run("wait 0.1\nshow\npress left cmd\npress l\nwait 0.1\nshow", "About");
        Assert.Contains("Label: Thank you for supporting our developing efforts.", output);
        Assert.Contains("Button: Blog", output);
        Assert.False(GUIAbout.unlocked);
        Assert.Contains("TextField [email]: Email", output);
    }
}
