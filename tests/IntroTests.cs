/*
 * Starts the game at its intro scenes with saved preferences and served version files, and checks
 * what the intro does with them. It looks at which settings are restored, how the saved key is
 * treated, whether a newer data package is fetched and unpacked, and how the store variant of the
 * intro ends. Every Run reads the version files that the Play constructor serves unless a test
 * overwrites them.
 */
using System.IO.Compression;
using UnityEngine;
using Xunit;

public class IntroTests
{
    const string Downloads = "www.quabetix.com/MacPinball/downloads/";

    [Fact]
    public void IntroLoadsTheSavedSettingsChecksTheKeyAndVersionsThenLoadsTheSavedTable()
    {
        using var play = new Play();
        // The saved table index picks the scene, so Table 2 leads to Game2.
        PlayerPrefs.SetInt("Table", 2);
        PlayerPrefs.SetFloat("VolumeFX", 0.25f);
        PlayerPrefs.SetInt("DynamicCamera", 1);
        PlayerPrefs.SetString("Email", "player@example.com");
        // With both an email and a key code saved, the intro checks them with the licence server.
        // That server's empty answer fails the check and brings up the error label.
        PlayerPrefs.SetString("KeyCode", "0123456789abcdef0123456789abcdef");
        var output = play.Run("wait 1.5\nshow\nwait 2");
        Assert.Contains("Scene Intro", output);
        Assert.Contains("Label: Email or KeyCode is not correct.", output);
        Assert.Contains("Loaded scene Game2", output);
        Assert.Equal(0.25f, GUISettingss.volumeFX);
        Assert.True(GUISettingss.dynamicCamera);
        Assert.False(GUIAbout.unlocked);
        Assert.Contains("GET http://www.quabetix.com/MacPinball/downloads/version.txt", play.Requests);
        Assert.Contains("GET http://www.quabetix.com/MacPinball/downloads/mayorversion.txt", play.Requests);

        // With the email cleared, the saved pair is not reported as wrong, yet the intro still
        // turns off the unlocked flag forced on before the run.
        PlayerPrefs.SetString("Email", "");
        GUIAbout.unlocked = true;
        output = play.Run("wait 3.5");
        Assert.False(GUIAbout.unlocked);
        Assert.DoesNotContain("not correct", output);
    }

    [Fact]
    public void NewerVersionIsDownloadedIntoTheBundleAndUnzippedThereOnQuit()
    {
        using var play = new Play();
        // A version higher than the default, with the same major version, makes the intro fetch
        // Data.zip.
        play.Serve(Downloads + "version.txt", "7.7.0.0");
        var zip = new MemoryStream();
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
        using (var writer = new StreamWriter(archive.CreateEntry("level1.txt").Open()))
            writer.Write("new level");
        play.Serve(Downloads + "Data.zip", zip.ToArray());
        var contents = Path.Combine(play.Work, "Pinball.app/Contents");

        // After three seconds the package already sits in the bundle's Contents folder, byte for
        // byte the served archive, and the notice is on screen.
        var output = play.Run("wait 3\nshow");
        Assert.Contains("Update Installed. Changes will not take ", output);
        Assert.Equal(zip.ToArray(), File.ReadAllBytes(Path.Combine(contents, "Data.zip")));

        // By the end of this longer run the archive has been unpacked beside itself and deleted.
        output = play.Run("wait 16");
        Assert.Contains("Loaded scene Game0", output);
        Assert.Equal("new level", File.ReadAllText(Path.Combine(contents, "level1.txt")));
        Assert.False(File.Exists(Path.Combine(contents, "Data.zip")));

        // On Windows quitting writes the script that unpacks the package, runs it with cscript and deletes the package.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "WindowsPlayer");
        var cscript = Path.Combine(Directory.CreateDirectory(Path.Combine(play.Work, "bin")).FullName, "cscript.exe");
        // The fake cscript copies the script it is given to ran.vbs and writes 200000 bytes to
        // standard error. Play.Run fails the test if the quit hangs on that output.
        File.WriteAllText(cscript, "#!/bin/sh\ncp \"$1\" ran.vbs\nhead -c 200000 /dev/zero >&2\n");
        // Only user read and execute are granted, which is enough for the shell to run the script;
        // this part relies on Unix file modes.
        File.SetUnixFileMode(cscript, UnixFileMode.UserRead | UnixFileMode.UserExecute);
        var path = Environment.GetEnvironmentVariable("PATH");
        // Putting the folder first on PATH makes the game find this cscript; the finally restores
        // PATH so that later tests see the original.
        Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(cscript) + ":" + path);
        // The package to unpack sits in MacPinball_Data under the working folder.
        var package = Path.Combine(Directory.CreateDirectory(Path.Combine(play.Work, "MacPinball_Data")).FullName, "Data.zip");
        File.WriteAllBytes(package, zip.ToArray());
        try { play.Run("quit", "Game0"); }
        finally { Environment.SetEnvironmentVariable("PATH", path); }
        // The script written on quit names the archive in its pathToZipFile line, and the package
        // is removed afterwards.
        Assert.Contains("pathToZipFile = \"", File.ReadAllText(Path.Combine(play.Work, "ran.vbs")));
        Assert.False(File.Exists(package));
    }

    [Fact]
    public void AppStoreIntroRefusesThisSystemAndQuitsWithNothingUnlocked()
    {
        using var play = new Play();
        // Two seconds give the store intro time to quit by itself.
        var output = play.Run("wait 2", "AppStoreIntro");
        Assert.Contains("Quit", output);
        Assert.DoesNotContain("Loaded scene Game", output);
        Assert.False(GUIAbout.unlocked);
    }
}
