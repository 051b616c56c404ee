// The host's part, which Unity plays for the game: it keeps the scene list, builds each scene from the
// game's own classes (Scenes.cs), runs the frames, takes the player's input as typed commands and prints
// what the screen shows.
using System.Globalization;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Engine.LoadLevel sets Application.loadedLevel from this list with Array.IndexOf, so the
    /// order matters: "Game2" is level 4, and a name not listed gives -1.
    /// </summary>
    public static readonly string[] Levels = { "Intro", "AppStoreIntro", "Game0", "Game1", "Game2", "Game3", "Game4", "Settings", "Scores", "About" };

    /// <summary>
    /// The first argument names the starting scene; with none, the run starts at "Intro".
    /// </summary>
    public static void Main(string[] args) => Run(Console.In, Console.Out, args.Length > 0 ? args[0] : "Intro");

    /// <summary>Starts at the scene and carries out one command a line until quit or the end of input.</summary>
    public static void Run(TextReader input, TextWriter output, string scene)
    {
        Engine.Reset();
        Engine.Log = output.WriteLine;
        Engine.Levels = Levels;
        // This must be set before LoadLevel, which calls BuildScene to fill the new scene; if it
        // were left null, the scene would hold no objects.
        Engine.BuildScene = Scenes.Build;
        Engine.LoadLevel(scene);
        // The loop stops once a script or the quit command sets QuitRequested, or when ReadLine
        // returns null at the end of input.
        for (string line; !Engine.QuitRequested && (line = input.ReadLine()) != null;)
        {
            var hash = line.IndexOf('#');
            // Text from '#' on is a comment, so "wait 1.5 # launch" runs as "wait 1.5"; a line
            // that is blank after this is skipped.
            var command = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
            if (command == "") continue;
            // A failing command, such as an unknown verb or object, is printed as an error and the
            // next line still runs.
            try { Execute(command, output); }
            catch (Exception e) { output.WriteLine("Error: " + e.Message); }
        }
        // Scripts still get OnApplicationQuit when input ends without a quit.
        if (!Engine.QuitRequested) Engine.Quit();
    }

    static void Execute(string command, TextWriter output)
    {
        var space = command.IndexOf(' ');
        var verb = space < 0 ? command : command.Substring(0, space);
        // The verb is the text before the first space, and everything after it, trimmed, is the
        // argument.
        var rest = space < 0 ? "" : command.Substring(space + 1).Trim();
        switch (verb)
        {
            case "wait":
                // Seconds become whole frames of FrameSeconds: "wait 1" runs 50 frames, "wait
                // 0.05" rounds 2.5 to 2 (Math.Round takes halves to even), and "wait 0.01" runs
                // none. The invariant culture makes '.' the decimal point on any system.
                var frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Engine.FrameSeconds);
                for (var i = 0; i < frames && !Engine.QuitRequested; i++) Step();
                break;
            case "press":
            case "release":
                // The key's held state changes, then one frame runs so that scripts read it in
                // Update.
                Input.SetKey(rest, verb == "press");
                Step();
                break;
            case "click":
                GUI.Click(rest);
                Step();
                break;
            case "type":
                var equals = rest.IndexOf('=');
                // The text is split at the first '=', so "type Name=Bob" gives control Name the
                // text Bob; without an '=', Substring throws and Run prints the error.
                GUI.Type(rest.Substring(0, equals), rest.Substring(equals + 1));
                Step();
                break;
            case "enter":
            case "stay":
            case "exit":
                var names = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // In "enter Trigger Ball1", the first name receives the message and the second
                // supplies the Collider passed as its argument; fewer than two names throws.
                var ball = Named(names[1]).GetComponent<Collider>();
                Named(names[0]).SendMessage(verb == "enter" ? "OnTriggerEnter" : verb == "stay" ? "OnTriggerStay" : "OnTriggerExit", ball);
                Step();
                break;
            case "show":
                // Unlike the other commands, show runs no frame.
                if (rest == "") ShowScreen(output); else ShowObject(Named(rest), output);
                break;
            case "quit":
                Engine.Quit();
                break;
            default:
                throw new ArgumentException("unknown command " + verb);
        }
    }

    /// <summary>Runs a frame, and one more when it loaded a scene (the same one included), so that the new scene has drawn.</summary>
    static void Step()
    {
        if (Engine.Frame()) Engine.Frame();
    }

    /// <summary>
    /// This searches Engine.Objects, which includes inactive objects, so the balls that start
    /// inactive can still be named, unlike with GameObject.Find.
    /// </summary>
    static GameObject Named(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    static void ShowScreen(TextWriter output)
    {
        output.WriteLine("Scene " + Application.loadedLevelName);
        foreach (var control in GUI.Controls) output.WriteLine("  " + control);
        // Only active objects that have a GUIText are listed.
        foreach (var o in Engine.Objects.Where(o => o.active && o.guiText))
            output.WriteLine("  GUIText " + o.name + ": " + o.guiText.text);
    }

    static void ShowObject(GameObject o, TextWriter output)
    {
        var t = o.transform;
        output.WriteLine(o.name + ": active " + o.active + ", position " + t.position + ", rotation " + t.rotation.eulerAngles + ", scale " + t.localScale);
        if (o.rigidbody) output.WriteLine("  velocity " + o.rigidbody.velocity + ", gravity " + o.rigidbody.useGravity);
        if (o.light) output.WriteLine("  light " + (o.light.enabled ? "on" : "off"));
        if (o.audio) output.WriteLine("  sound " + (o.audio.isPlaying ? "playing " + o.audio.clip.name : "silent") + ", volume " + o.audio.volume.ToString(CultureInfo.InvariantCulture));
        // A texture slot set to null prints an empty name.
        if (o.renderer) foreach (var kv in o.renderer.material.textures) output.WriteLine("  texture " + kv.Key + " = " + kv.Value?.name);
        if (o.guiText) output.WriteLine("  text " + o.guiText.text);
        if (o.particleEmitter) output.WriteLine("  emitting " + o.particleEmitter.emit);
        if (o.animation) output.WriteLine("  animating " + o.animation.isPlaying);
        if (o.camera) output.WriteLine("  field of view " + o.camera.fieldOfView.ToString(CultureInfo.InvariantCulture) + ", pixelRect " + o.camera.pixelRect);
    }
}
