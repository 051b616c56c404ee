/*
 * Plays background music as an endless run of tracks picked at random from a text list. Start
 * chooses a songs folder for each platform and, when the background volume is above zero, starts
 * PlaySongs. PlaySongs runs GetSongsInfo to fetch the list and switches to offline mode after a
 * failure or 10 seconds. It then loops, asking GetNewSong for a clip and playing it for its listed
 * duration. The coroutines coordinate through the shared status and www fields, and cached tracks
 * are kept on disk with every byte inverted, then inverted back before playing.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
[Serializable]
public class SongPlayer : MonoBehaviour
{
    /// <summary>
    /// Name field of the chosen track, kept empty until GetNewSong picks one; PlaySongs plays
    /// nothing while it is empty.
    /// </summary>
    private object song;
    /// <summary>
    /// Seconds parsed from the track's third field; PlaySongs waits this long after starting the
    /// clip.
    /// </summary>
    private object duration;
    /// <summary>
    /// Passes state between coroutines: empty means work is still running, and the other values are
    /// "loaded", "failed", "downloading" and "playing".
    /// </summary>
    private System.String status;
    /// <summary>
    /// Whole list lines of tracks already picked, so the same track is not drawn again until the
    /// list is cleared.
    /// </summary>
    private UnityScript.Lang.Array playedSongs;
    /// <summary>
    /// Most recent request; GetNewSong sets it and SaveSong later reads its bytes and error.
    /// </summary>
    private object www;
    private object songfilename;
    /// <summary>
    /// Folder holding cached tracks and songs.txt; Start sets it only for the OSX editor, OSX
    /// player and Windows player.
    /// </summary>
    private object songspath;
    private object separator;
    /// <summary>
    /// Set once the online list cannot be fetched, so that GetNewSong reads the list and tracks
    /// from the songs folder instead.
    /// </summary>
    private object offline;
    /// <summary>
    /// Raw track list text, one track per line.
    /// </summary>
    private System.String songs;
    /// <summary>
    /// Base text that a track's file name is appended to when building its download request.
    /// </summary>
    private object theurl;
    public SongPlayer()
    {
        // Empty strings give PlaySongs and GetNewSong known values to compare against before any
        // download finishes.
        status = System.String.Empty;
        playedSongs = new UnityScript.Lang.Array();
        songs = System.String.Empty;
    }
    public virtual void Start()
    {
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            // Drops the last 7 characters of the data path, the length of "/Assets", so
            // "/p/Proj/Assets" becomes "/p/Proj/Songs".
            songspath = Boo.Lang.Runtime.RuntimeServices.op_Addition(Application.dataPath.Substring(0, UnityScript.Lang.Extensions.get_length(Application.dataPath) - 7), "/Songs");
            System.IO.Directory.CreateDirectory((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(songspath, typeof(System.String)));
        }
        // These defaults come after the editor branch, whose path also uses "/".
        offline = false;
        separator = "/";
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            // The flag picks a folder in the user's Library rather than a hidden folder beside the
            // app data.
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(GUIAbout.macappstore))
            {
                songspath = Boo.Lang.Runtime.RuntimeServices.op_Addition(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "/Library/Application Support/quabeTix Games/Pinball");
                System.IO.Directory.CreateDirectory((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(songspath, typeof(System.String)));
            }
            else
            {
                songspath = Boo.Lang.Runtime.RuntimeServices.op_Addition(Application.dataPath, "/.Songs");
                System.IO.Directory.CreateDirectory((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(songspath, typeof(System.String)));
            }
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            System.String mac = Application.dataPath;
            // Backslashes keep the whole path in the same style as the separator that is set just
            // below.
            mac = mac.Replace("/", "\\");
            songspath = Boo.Lang.Runtime.RuntimeServices.op_Addition(mac, "\\Songs");
            separator = "\\";
            System.IO.Directory.CreateDirectory((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(songspath, typeof(System.String)));
            // ORs Hidden into the folder's current attributes, so any attributes it already has
            // are kept.
            System.IO.File.SetAttributes((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(songspath, typeof(System.String)), System.IO.File.GetAttributes((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(songspath, typeof(System.String))) | System.IO.FileAttributes.Hidden);
        }
        // At zero volume no coroutine starts, so nothing is fetched or played.
        if (GUISettingss.volumeBG > 0)
        {
            StartCoroutine(PlaySongs());
        }
    }
    public virtual System.Collections.IEnumerator PlaySongs()
    {
        // GetSongsInfo runs alongside this coroutine; the loop below polls status once per frame.
        StartCoroutine(GetSongsInfo());
        float starttime = Time.time;
        while (status == System.String.Empty && Time.time - starttime < 10)
        {
            yield return null;
        }
        // On timeout status may still be empty; offline mode is chosen anyway, and GetNewSong
        // clears status before it does any work.
        if (status == "failed" || Time.time - starttime >= 10)
        {
            offline = true;
        }
        StartCoroutine(GetNewSong());
        // GetNewSong ends by setting status to "downloading" or "failed", so this waits for
        // either.
        while (status == System.String.Empty)
        {
            yield return null;
        }
        while (true)
        {
            // Setting status to "playing" stops this branch from firing twice for one clip; only
            // GetNewSong's "downloading" arms it again.
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(song, System.String.Empty) && audio.clip.isReadyToPlay && status == "downloading")
            {
                yield return new WaitForSeconds(3);
                audio.Play();
                status = "playing";
                // For a 180-second track, the next pick starts 3 + 180 seconds after its clip
                // became ready.
                yield return new WaitForSeconds(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(duration));
                StartCoroutine(GetNewSong());
            }
            yield return null;
        }
    }
    public virtual System.Collections.IEnumerator GetSongsInfo()
    {
        // Clears the current track so that PlaySongs cannot start a stale clip.
        song = System.String.Empty;
        songfilename = System.String.Empty;
        duration = 0;
        WWW urlsongs = new WWW("http://www.pinballmusic.example/audio/macpinballurl.txt");
        yield return urlsongs;
        if (!System.String.IsNullOrEmpty(urlsongs.error))
        {
            status = "failed";
            yield break;
        }
        theurl = (System.String)urlsongs.text;
        WWW getsongs = new WWW("http://www.pinballmusic.example/audio/macpinballsongs.txt");
        yield return getsongs;
        if (!System.String.IsNullOrEmpty(getsongs.error))
        {
            status = "failed";
            yield break;
        }
        songs = (System.String)getsongs.text;
        // Outside the Dashboard player the list is cached as songs.txt, so that offline mode can
        // read it later.
        if (Application.platform != RuntimePlatform.OSXDashboardPlayer)
        {
            System.IO.File.WriteAllBytes((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", songspath, separator), "songs.txt"), typeof(System.String)), getsongs.bytes);
        }
        // An empty list counts as a failure, the same as a network error.
        if (songs != System.String.Empty)
        {
            status = "loaded";
        }
        else
        {
            status = "failed";
        }
    }
    public virtual System.Collections.IEnumerator GetNewSong()
    {
        status = System.String.Empty;
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(offline))
        {
            // In offline mode there is no list without a cached songs.txt.
            if (!System.IO.File.Exists((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", songspath, separator), "songs.txt"), typeof(System.String))))
            {
                status = "failed";
                yield break;
            }
            www = new WWW((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "file://", songspath), separator), "songs.txt"), typeof(System.String)));
            yield return www;
            songs = (System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.GetProperty(www, "text"), typeof(System.String));
        }
        // One track per line with comma-separated fields: name, then any value, then duration. For
        // example "My Song,x,180" gives file "MySong.ogg" and 180 seconds.
        // Blank lines, such as the one after a final newline, hold no track and are dropped.
        System.String[] songLines = songs.Split(new char[] { "\n"[0] }, System.StringSplitOptions.RemoveEmptyEntries);
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(offline) && Application.platform != RuntimePlatform.OSXDashboardPlayer)
        {
            // Offline, only the tracks whose cached file exists can be drawn, so the redraw below ends.
            songLines = System.Array.FindAll(songLines, line => System.IO.File.Exists((System.String)songspath + separator + line.Split(","[0])[0].Replace(" ", System.String.Empty) + ".ogg"));
            if (songLines.Length == 0)
            {
                status = "failed";
                yield break;
            }
        }
        System.String currentLine;
        System.String[] songFields;
        System.String currentSongName;
        do
        {
            // Random.Range with int bounds excludes the maximum, so the index is always 0 to
            // Length-1.
            currentLine = songLines[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(songLines))];
            songFields = currentLine.Split(","[0]);
            currentSongName = songFields[0].Replace(" ", System.String.Empty);
            songfilename = Boo.Lang.Runtime.RuntimeServices.op_Addition(currentSongName, ".ogg");
        }
        while (played(currentLine) || (Boo.Lang.Runtime.RuntimeServices.ToBool(offline) && Application.platform != RuntimePlatform.OSXDashboardPlayer && !System.IO.File.Exists((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", songspath, separator), songfilename), typeof(System.String)))));

        // With 5 lines the list empties after the 5th pick, so the 6th pick may be any track.
        playedSongs.Add(currentLine);
        if (UnityScript.Lang.Extensions.get_length(songLines) == playedSongs.length)
        {
            playedSongs.Clear();
        }
        song = songFields[0];
        // Only the first and third fields are used; the middle field is ignored.
        duration = UnityScript.Lang.UnityBuiltins.parseInt(songFields[2]);

        // The Dashboard player always streams from theurl and never touches the disk.
        if (Application.platform == RuntimePlatform.OSXDashboardPlayer)
        {
            www = new WWW((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", theurl, songfilename), typeof(System.String)));
            yield return www;
        }
        else if (System.IO.File.Exists((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", songspath, separator), songfilename), typeof(System.String))))
        {
            // A cached file is stored with inverted bytes; it is read, inverted back into
            // Temp.ogg, loaded from there, and then deleted.
            www = new WWW((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "file://", songspath), separator), songfilename), typeof(System.String)));
            yield return www;
            byte[] audioBytes = (byte[])Boo.Lang.Runtime.RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.GetProperty(www, "bytes"), typeof(byte[]));
            for (int index = 0; index < UnityScript.Lang.Extensions.get_length(audioBytes); index++)
            {
                // ~ flips every bit, so 0x4F becomes 0xB0, and applying it twice restores the
                // original byte.
                audioBytes[index] = (byte)~audioBytes[index];
            }
            System.IO.File.WriteAllBytes((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", songspath, separator), "Temp.ogg"), typeof(System.String)), audioBytes);
            www = new WWW((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "file://", songspath), separator), "Temp.ogg"), typeof(System.String)));
            yield return www;
            System.IO.File.Delete((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", songspath, separator), "Temp.ogg"), typeof(System.String)));
        }
        else
        {
            // An uncached track is streamed, and SaveSong then writes an inverted copy into the
            // folder for later offline play.
            www = new WWW((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", theurl, songfilename), typeof(System.String)));
            yield return www;
            StartCoroutine(SaveSong());
        }
        // Whichever branch ran, www now holds the request whose clip should play.
        audio.clip = (AudioClip)Boo.Lang.Runtime.RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.GetProperty(www, "audioClip"), typeof(AudioClip));
        // The volume is read from settings each time a clip loads.
        audio.volume = GUISettingss.volumeBG;
        status = "downloading";
    }
    /// <summary>
    /// Scans every entry and returns true if any entry equals the given line.
    /// </summary>
    public virtual bool played(object songnumber)
    {
        bool played = false;
        for (int i = 0; i < playedSongs.length; i++)
        {
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(playedSongs[i], songnumber))
            {
                played = true;
            }
        }
        return (bool)(played);
    }
    /// <summary>
    /// Writes the last streamed track into the folder with each byte inverted, the same form the
    /// cached branch of GetNewSong inverts back on read.
    /// </summary>
    public virtual System.Collections.IEnumerator SaveSong()
    {
        if (Application.platform == RuntimePlatform.OSXDashboardPlayer)
        {
            yield break;
        }
        // Polls every half second until the request finishes; GetNewSong has usually already
        // waited on it.
        while (!Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(www, "isDone")))
        {
            yield return new WaitForSeconds(0.5f);
        }
        byte[] audioBytes = (byte[])Boo.Lang.Runtime.RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.GetProperty(www, "bytes"), typeof(byte[]));
        for (int index = 0; index < UnityScript.Lang.Extensions.get_length(audioBytes); index++)
        {
            audioBytes[index] = (byte)~audioBytes[index];
        }
        // Nothing is written when the request reports an error.
        if (!Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(www, "error")))
        {
            System.String songfile = (System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", songspath, separator), songfilename), typeof(System.String));
            // A file name taken from the list that resolves outside the folder, such as
            // "../x.ogg", is not written.
            if (IsInSongsPath(songfile))
            {
                System.IO.File.WriteAllBytes(songfile, audioBytes);
            }
            else
            {
                print("Error");
            }
        }
        else
        {
            print("Error");
        }
    }
    private bool IsInSongsPath(System.String path)
    {
        // The base path ends in the separator, so "/a/Songs/" matches "/a/Songs/A.ogg" but not
        // "/a/SongsX/A.ogg".
        System.String basePath = System.IO.Path.GetFullPath((System.String)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", songspath, separator), typeof(System.String)));
        System.String fullPath = System.IO.Path.GetFullPath(path);
        // Requiring a longer path also rejects the folder path itself.
        return fullPath.StartsWith(basePath, System.StringComparison.Ordinal) && fullPath.Length > basePath.Length;
    }
    public virtual void Main()
    {
    }
}
