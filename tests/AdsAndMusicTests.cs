/*
 * Plays the game from its intro against files laid out on the local web server, checking two
 * behaviours: the advertising strip shown while GUIAbout.koins is zero, and the background music.
 * The ads test reuses one Play and rewrites the served provider file between three feeds. Every
 * later Run therefore starts at the intro again, keeping the statics and served files left by
 * earlier runs. The music test fetches a song once, keeps it in a cache folder in altered form,
 * and later plays it from that cache when no server answers.
 */
using UnityEngine;
using Xunit;

public class AdsAndMusicTests
{
    /// <summary>
    /// Served file whose text names the ad provider; each section below rewrites it before its own
    /// Run.
    /// </summary>
    const string Provider = "www.pinball-games.example/MacPinball/Provider.txt";

    [Fact]
    public void LockedGameStartsTheNamedAdStripThatOutlivesTheIntroAndOpensItsLinks()
    {
        using var play = new Play();
        play.Serve(Provider, "OneRiot");
        // The feed escapes its text in two ways: the title is percent-encoded and the snippet
        // carries escaped markup. The assertions below show "Great%20Game" drawn as "Great Game"
        // and the snippet drawn as "Play now" with its tags gone.
        play.Serve("www.quabetix.com/MacPinball/OneRiot.php",
            "<search-results><featured-result-list>" +
            "<featured-result><title>Great%20Game</title><snippet>Play &lt;b&gt;now&lt;/b&gt;</snippet><redirect-url>http://ads.example/go1</redirect-url>" +
            "<source>www.great.example</source><tracking-url>http://ads.example/track1</tracking-url><source-logo><url>logo1.gif</url></source-logo></featured-result>" +
            "<featured-result><title>Second</title><snippet>More</snippet><redirect-url>http://ads.example/go2</redirect-url>" +
            "<source>www.second.example</source><tracking-url>http://ads.example/track2</tracking-url><source-logo><url>logo2.gif</url></source-logo></featured-result>" +
            "</featured-result-list></search-results>");
        // Seven seconds take the game from the intro into the table scene. The further 25 seconds
        // let the strip move on to the second result, which is why both titles are looked for in
        // the same output.
        var output = play.Run("wait 7\nshow\nshow Main Camera\nclick www.great.example\nwait 25\nshow");
        Assert.Contains("Loaded scene Game0", output);
        Assert.Contains("Label: Great Game", output);
        Assert.Contains("Label: Play now", output);
        // The camera's pixel rectangle begins 60 pixels up and is 540 high; 540 plus 60 is the
        // 600-pixel height that the screen tests find saved for the small window.
        Assert.Contains("pixelRect (x:0, y:60, width:400, height:540)", output);
        Assert.Contains("OpenURL http://ads.example/go1", output);
        Assert.Contains("Label: Second", output);
        // Showing the results also makes requests of its own: the tracking address of each result
        // shown, and a GifToJpg.php request naming the first result's logo file.
        foreach (var request in new[] { "GET http://ads.example/track1", "GET http://www.quabetix.com/AdSupport/GifToJpg.php?image=logo1.gif", "GET http://ads.example/track2" })
            Assert.Contains(request, play.Requests);

        // For the second provider, the client address and the keyword come from two served files
        // and are put into the ad query, as the request check below shows.
        play.Serve(Provider, "Clicksor");
        play.Serve("www.pinball-games.example/AdSupport/MyIP.php", "1.2.3.4");
        play.Serve("www.pinball-games.example/AdSupport/KeywordsCS.txt", "pinball");
        play.Serve("xml.clicksor.com/newServing/getAdAPI.php", "<XML><RESULTS>" +
            "<LISTING><TITLE>Cheap Balls</TITLE><DESCRIPTION>Buy</DESCRIPTION><REDIRECT>http://ads.example/c1</REDIRECT><BID>0.5</BID></LISTING>" +
            "<LISTING><TITLE>Best Flippers</TITLE><DESCRIPTION>Flip</DESCRIPTION><REDIRECT>http://ads.example/c2</REDIRECT><BID>0.9</BID></LISTING>" +
            "</RESULTS></XML>");
        // Only the Best_Flippers button is checked: its text is the listing title with the space
        // turned into an underscore, and of the two listings it carries the higher bid.
        output = play.Run("wait 13\nshow\nclick Best_Flippers");
        Assert.Contains("Button: Best_Flippers", output);
        Assert.Contains("OpenURL http://ads.example/c2", output);
        Assert.Contains("&ip=1.2.3.4&keyword=pinball&", play.Requests);
        // An empty result list falls back to a Play_More_Games button.
        play.Serve("xml.clicksor.com/newServing/getAdAPI.php", "<XML><RESULTS></RESULTS></XML>");
        Assert.Contains("Button: Play_More_Games", play.Run("wait 13\nshow"));

        // For the third provider, an empty result list gives the fallback label, and clicking the
        // fallback's site opens the games page.
        play.Serve(Provider, "LocalPages");
        play.Serve("www.quabetix.example/AdSupport/MyIP.php", "1.2.3.4");
        play.Serve("www.quabetix.example/AdSupport/KeywordsLP.txt", "pinball");
        play.Serve("clickforensics.localpages.com/xml.php", "<dsxout></dsxout>");
        output = play.Run("wait 13\nshow\nclick www.quabetix.example");
        Assert.Contains("Label: Play More Games", output);
        Assert.Contains("OpenURL http://www.quabetix.example/Games/", output);
        // The query joins the affiliate and sub-id values fixed in the game with the served
        // keyword and address.
        Assert.Contains("GET http://clickforensics.localpages.com/xml.php?affiliate=YOUR_AFFILIATE_ID&subid=1234&Terms=pinball&IP=1.2.3.4", play.Requests);
        play.Serve("clickforensics.localpages.com/xml.php", "<dsxout><results></results></dsxout>");
        Assert.Contains("Label: Play More Games", play.Run("wait 13\nshow"));

        // With koins set to one the strip no longer appears at all, so not even the fallback text
        // is printed.
        GUIAbout.koins = 1;
        output = play.Run("wait 13\nshow");
        Assert.DoesNotContain("Play More Games", output);
    }

    [Fact]
    public void MusicIsFetchedPlayedForItsDurationAndCachedInvertedThenPlayedOfflineFromTheCache()
    {
        using var play = new Play();
        play.Serve("www.pinballmusic.example/audio/macpinballurl.txt", "http://www.pinballmusic.example/audio/songs/");
        // Each list line gives a name, a field these checks do not look at, and a duration in
        // seconds; the file is fetched under the name with its space removed.
        play.Serve("www.pinballmusic.example/audio/macpinballsongs.txt", "Night Ride,x,30\n");
        var song = new byte[] { 1, 2, 3, 250 };
        play.Serve("www.pinballmusic.example/audio/songs/NightRide.ogg", song);
        // Cache folder inside the app bundle under the working folder; the offline part later
        // rewrites its song list.
        var cache = Path.Combine(play.Work, "Pinball.app/Contents/.Songs");

        // The three shows fall at 4, 32.5 and 36.5 seconds. The printed volume, 0.5, is the
        // background volume that Play sets before every test.
        var output = play.Run("wait 4\nshow SongPlayer\nwait 28.5\nshow SongPlayer\nwait 4\nshow SongPlayer", "Game0");
        // Played 3 s after it loads, for its 30 s, then the next song comes from the cache.
        Assert.Equal(2, output.Split("sound playing http://www.pinballmusic.example/audio/songs/NightRide.ogg, volume 0.5").Length - 1);
        // Each cached byte is 255 minus the served one, so 1, 2, 3 and 250 become 254, 253, 252
        // and 5.
        Assert.Equal(new byte[] { 254, 253, 252, 5 }, File.ReadAllBytes(Path.Combine(cache, "NightRide.ogg")));
        Assert.Equal("Night Ride,x,30\n", File.ReadAllText(Path.Combine(cache, "songs.txt")));
        // The song file is requested exactly once; the second play reads the cache instead.
        Assert.Single(play.Requests.Split('\n'), l => l.Contains("NightRide.ogg"));
        // The cached copy is turned back into a temporary Temp.ogg for playing, and that file is
        // gone once the run ends.
        Assert.Contains("sound playing file://" + cache + "/Temp.ogg", output);
        Assert.False(File.Exists(Path.Combine(cache, "Temp.ogg")));

        // Offline, only the cached songs of the list are drawn, again once each has played.
        File.WriteAllText(Path.Combine(cache, "songs.txt"), "Night Ride,x,30\nLost Track,x,30");
        // Stopping the server makes every request fail, the song list and the songs URL file
        // included.
        play.Offline();
        // The shows at 4 and 36.5 seconds catch the first play and the one after its 30 seconds
        // end; both print the Temp.ogg path.
        output = play.Run("wait 4\nshow SongPlayer\nwait 32.5\nshow SongPlayer", "Game0");
        Assert.Equal(2, output.Split("sound playing file://" + cache + "/Temp.ogg").Length - 1);
        // The clip holds the served bytes again, so reading the cache undoes the inversion: 254
        // turns back into 1.
        Assert.Equal(song, Play.Object("SongPlayer").audio.clip.bytes);

        // A background volume of zero leaves the song player silent.
        GUISettingss.volumeBG = 0;
        output = play.Run("wait 4\nshow SongPlayer", "Game0");
        Assert.Contains("sound silent", output);
    }
}
