/*
 * Checks edge cases, one Play per test: a version file from another major version, a server that
 * stops answering, a song name with dot segments, an ad listing whose link is no web address, and
 * a player name too long to post whole.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RulesTests
{
    [Fact]
    public void IntroReachesTheTableOfflineAndSkipsAnUpdateOfAnotherMajorVersion()
    {
        using var play = new Play();
        play.Serve("www.quabetix.com/MacPinball/downloads/version.txt", "8.0.0.0");
        // The served major version, 6, differs from the 5 that Play serves by default, and the
        // check below shows that no package is fetched then.
        play.Serve("www.quabetix.com/MacPinball/downloads/mayorversion.txt", "6");
        var output = play.Run("wait 3.5");
        Assert.Contains("Loaded scene Game0", output);
        Assert.DoesNotContain("Data.zip", play.Requests);

        // With the server stopped every request fails, yet the intro still moves on to the table
        // within the same 3.5 seconds.
        play.Offline();
        output = play.Run("wait 3.5");
        Assert.Contains("Loaded scene Game0", output);
    }

    [Fact]
    public void SongNamedOutsideTheCacheIsNotSaved()
    {
        using var play = new Play();
        play.Serve("www.pinballmusic.example/audio/macpinballurl.txt", "http://www.pinballmusic.example/audio/songs/");
        // The songs base URL plus ../../Escape.ogg climbs two folders, so the request goes to
        // Escape.ogg at the host root.
        play.Serve("www.pinballmusic.example/audio/macpinballsongs.txt", "../../Escape,x,30");
        play.Serve("www.pinballmusic.example/Escape.ogg", "song");
        var output = play.Run("wait 1", "Game0");
        Assert.Contains("GET http://www.pinballmusic.example/Escape.ogg", play.Requests);
        Assert.Contains("Error", output);
        // Resolved under the cache folder, the same name would land two levels up at
        // Pinball.app/Escape.ogg; the save ends in an error instead, and no file is written there.
        Assert.False(File.Exists(Path.Combine(play.Work, "Pinball.app/Escape.ogg")));
    }

    [Fact]
    public void HighestBidIsShownAndALinkThatIsNoWebAddressIsNotOpened()
    {
        using var play = new Play();
        play.Serve("www.pinball-games.example/MacPinball/Provider.txt", "LocalPages");
        play.Serve("www.quabetix.example/AdSupport/KeywordsLP.txt", "pinball");
        // Two listings with bids of 0.1 and 0.2. The higher one is drawn even though its redirect
        // uses a javascript: scheme, and clicking its site opens nothing.
        play.Serve("clickforensics.localpages.com/xml.php", "<dsxout><results>" +
            "<listing><title>Low</title><description>d</description><redirect>http://ads.example/low</redirect><bid>0.1</bid><url>low.example</url><img>i</img></listing>" +
            "<listing><title>High</title><description>d</description><redirect>javascript:alert(1)</redirect><bid>0.2</bid><url>high.example</url><img>i</img></listing>" +
            "</results></dsxout>");
        var output = play.Run("wait 13\nshow\nclick high.example");
        Assert.Contains("Label: High", output);
        Assert.DoesNotContain("OpenURL", output);
    }

    [Fact]
    public void ScoreIsPostedOnlyUnderANameOfNineteenCharactersAtMost()
    {
        using var play = new Play();
        play.Serve("www.pinball-scores.example/MacPinball/display.php", "1. Alice 50000\n2. Bob 40000\n3. Carol 1000\n");
        GUIAbout.unlocked = true;
        ScoreScript.points = 2000;
        // The first Post comes before any name is typed and sends nothing. The typed name is 26
        // letters long and is sent cut to its first 19.
        play.Run("wait 0.1\nclick Post\ntype Your Name=ABCDEFGHIJKLMNOPQRSTUVWXYZ\nclick Post\nwait 0.1", "Scores");
        Assert.Single(play.Requests.Split('\n'), l => l.Contains("addscore.php"));
        Assert.Contains("addscore.php?name=ABCDEFGHIJKLMNOPQRS&score=2000&", play.Requests);
        // No winner request is made for this score.
        Assert.DoesNotContain("addwinner.php", play.Requests);
    }
}
