// The game's scenes, built from its own classes and wired as the scripts expect, with blank placeholder
// art and sounds (the engine's scenes themselves are not part of the scripts).
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Engine.LoadLevel calls this after clearing the old scene, so every scene starts with a fresh
    /// Main Camera. The intros add their own objects, each menu adds one script object, and any
    /// name starting with Game adds the table.
    /// </summary>
    public static void Build(string scene)
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        switch (scene)
        {
            case "Intro": Intro(); break;
            case "AppStoreIntro": AppStoreIntro(); break;
            case "Settings": new GameObject("Settings").AddComponent<GUISettingss>(); break;
            case "Scores": new GameObject("Scores").AddComponent<GUIScores>(); break;
            case "About": new GameObject("About").AddComponent<GUIAbout>().VideoLogo = new MovieTexture("LogoFilm", 3); break;
            default:
                // Every Game name, "Game0" to "Game4" or any other, gets the same table; any other
                // unknown name throws.
                if (!scene.StartsWith("Game")) throw new ArgumentException("no scene " + scene);
                Table(camera);
                break;
        }
        // The menus and tables get a Navigation object; the two intros do not.
        if (scene != "Intro" && scene != "AppStoreIntro") new GameObject("Navigation").AddComponent<GUINavegation>();
    }

    /// <summary>
    /// The clip only gets a name and a length in seconds (1 by default); nothing is played here.
    /// </summary>
    static AudioSource Sound(GameObject o, string clip, float length = 1f)
    {
        var audio = o.AddComponent<AudioSource>();
        audio.clip = new AudioClip(clip, length);
        return audio;
    }

    /// <summary>
    /// Objects start active unless asked otherwise.
    /// </summary>
    static GameObject At(string name, float x, float y, float z, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        o.active = active;
        return o;
    }

    static void Intro()
    {
        var intro = new GameObject("Intro");
        Sound(intro, "IntroSound", 3);
        var play = intro.AddComponent<PlayIntroSound>();
        play.MyVideoTexture = new MovieTexture("IntroFilm", 3);
        var ads = new GameObject("AdController").AddComponent<AdController>();
        // The three ad objects start inactive, so GameObject.Find cannot reach them; AdController
        // gets them only through these fields.
        ads.oneriot = At("OneRiot", 0, 0, 0, false);
        ads.oneriot.AddComponent<AdTextOneRiot>();
        ads.localpages = At("LocalPages", 0, 0, 0, false);
        ads.localpages.AddComponent<AdTextLocalPages>();
        ads.clicksor = At("Clicksor", 0, 0, 0, false);
        ads.clicksor.AddComponent<AdTextClicksor>();
    }

    static void AppStoreIntro()
    {
        var startup = new GameObject("StartupScreen");
        Sound(startup, "IntroSound", 3);
        // StartupScreen shares its object with the intro sound, a GUIText and Validator.
        startup.AddComponent<StartupScreen>().MyVideoTexture = new MovieTexture("IntroFilm", 3);
        startup.AddComponent<GUIText>();
        startup.AddComponent<Validator>();
    }

    /// <summary>One table layout for all five tables.</summary>
    static void Table(GameObject camera)
    {
        // ParentTable is the object BounceCamera follows, and it carries the table's Animation.
        var parentTable = At("ParentTable", 0, 0, 0);
        parentTable.AddComponent<Animation>();
        Sound(camera, "Chopper");
        var bounce = camera.AddComponent<BounceCamera>();
        bounce.target = parentTable.transform;
        bounce.Trail1 = At("Trail1", 0, 0, 0); bounce.Trail2 = At("Trail2", 0, 0, 0); bounce.Trail3 = At("Trail3", 0, 0, 0);
        bounce.Trail4 = At("Trail4", 0, 0, 0); bounce.Trail5 = At("Trail5", 0, 0, 0); bounce.Trail6 = At("Trail6", 0, 0, 0);

        var balls = new[] { "Ball1", "Ball2", "Ball3", "Ball12", "Ball22", "Ball32" }.Select((name, i) =>
        {
            // Indexes 0 and 3 (Ball1, Ball12) sit at (-1.6762, 0.0911, -0.8073), sharing x with
            // Spring below. The others sit at x 1.2293, y -0.9616 and z 0.4781 plus i % 3, so
            // Ball2 and Ball22 are at z 1.4781, and Ball3 and Ball32 at z 2.4781.
            var ball = At(name, i % 3 == 0 ? -1.6762f : 1.2293f, i % 3 == 0 ? 0.0911f : -0.9616f, i % 3 == 0 ? -0.8073f : 0.4781f + i % 3);
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<Collider>();
            ball.AddComponent<RotateBall>();
            return ball;
        }).ToArray();

        foreach (var banner in new[] { "GameOver", "Paused", "Instructions" }) At(banner, 0, 0, 0);
        At("CannonFire", 0, 0, 0).AddComponent<ParticleEmitter>();
        At("ClosingFlapLeft", -0.5f, -0.2f, 1f);
        At("ClosingFlapRight", 0.5f, -0.2f, 1f);
        At("ReferenceLeft", -0.4f, -1f, 1.2f);
        At("ReferenceRight", 0.4f, -1f, 1.2f);
        At("ReferenceLeftTop", -0.8f, 0.5f, -0.2f);
        At("ReferenceRightTop", 0.8f, 0.5f, -0.2f);
        // i runs from 1 to 4: Sphere1 to Sphere4 sit at x -1.5, -0.5, 0.5, 1.5 with a Magnet sound
        // and MagnetScript, and Sphere11 to Sphere44 mirror them from x 1.5 down to -1.5, higher
        // and further back, with no script.
        for (var i = 1; i <= 4; i++)
        {
            Sound(At("Sphere" + i, i - 2.5f, 0.3f, -0.5f), "Magnet").gameObject.AddComponent<MagnetScript>();
            At("Sphere" + i + i, 2.5f - i, 0.6f, -1f);
        }

        var scoreObject = At("Score", 0, 0, 0);
        scoreObject.AddComponent<GUIText>();
        // This ScoreScript is handed to each scoring part below.
        var score = scoreObject.AddComponent<ScoreScript>();
        var players = At("Players", 0, 0, 0);
        players.AddComponent<GUIText>();
        players.AddComponent<PlayersScore>();

        // The first Part call makes NormalBump with its script, and the next call finds that same
        // object by name; its Light starts off.
        Sound(Part("NormalBump"), "Bump").gameObject.AddComponent<Light>().enabled = false;
        Part("NormalBump").GetComponent<NormalBump>().score = score;
        Sound(Part("CannonBall"), "Cannon");
        Part("CannonBall").GetComponent<CannonBall>().score = score;
        Sound(Part("PassingScore"), "Pass");
        var passing = Part("PassingScore").GetComponent<PassingScore>();
        // The puntaje values are 100 here, 500 for LightControl, 1000 for TriggerLight and 1500
        // for TriggerLight2.
        passing.score = score; passing.puntaje = 100;
        Sound(Part("LightControl"), "Ding");
        var lightControl = Part("LightControl").GetComponent<LightControl>();
        lightControl.score = score; lightControl.puntaje = 500; lightControl.lightObject = Lamp("LightControlLamp");
        Sound(Part("TriggerLight"), "Ding");
        var triggerLight = Part("TriggerLight").GetComponent<TriggerLight>();
        triggerLight.score = score; triggerLight.puntaje = 1000; triggerLight.lightObject = Lamp("TriggerLightLamp");
        Sound(Part("TriggerLight2"), "Ding");
        var triggerLight2 = Part("TriggerLight2").GetComponent<TriggerLight2>();
        triggerLight2.score = score; triggerLight2.puntaje = 1500;
        triggerLight2.lightObject = Lamp("TriggerLight2Lamp1"); triggerLight2.lightObject2 = Lamp("TriggerLight2Lamp2");

        // Each of these parts also gets a sound clip named after its type.
        foreach (var type in new[] { typeof(FlapCounter), typeof(TriggerTunelMarmol), typeof(TriggerTunelPared), typeof(TriggerTurbina),
                     typeof(MoveLeftActuator), typeof(MoveRightActuator), typeof(MoveLeftCilinder), typeof(MoveRightCilinder), typeof(bj), typeof(bk) })
            Sound(Part(type.Name, type), type.Name);
        // These parts get their script but no sound.
        foreach (var type in new[] { typeof(TriggerControl), typeof(TriggerControlLeft), typeof(TriggerControlRight), typeof(TriggerControlLeftTop),
                     typeof(TriggerControlRightTop), typeof(INITTriggerControl), typeof(ENDTriggerControl), typeof(TriggerTurbinaOut),
                     typeof(TriggerTurbinaOutSimple), typeof(TriggerPushIn), typeof(SwitcherControl), typeof(SwitcherControl2),
                     typeof(SwitcherControl4), typeof(BounceSpfrout), typeof(FastControl) })
            Part(type.Name, type);
        // RotateObject is in neither list above, so this call creates it, with its script type
        // found by name.
        Part("RotateObject").GetComponent<RotateObject>().anglevel = 2;
        // The top flippers take the other side's keys, so that each key moves one part in each top lane.
        Part("bj").GetComponent<bj>().inverted = true;
        Part("bk").GetComponent<bk>().inverted = true;
        // ChangeLights is made with its script, then given a Renderer.
        Part("ChangeLights").AddComponent<Renderer>();

        var shooter = Part("ShooterScript");
        Sound(shooter, "Click");
        var shoot = shooter.GetComponent<ShooterScript>();
        shoot.Click = new AudioClip("Click", 0.2f);
        shoot.Shoot = new AudioClip("Shoot", 0.5f);
        // The spring shares Ball1's x.
        shoot.resorte = At("Spring", -1.6762f, 0f, -0.7f).transform;

        var ballOut = Part("BallOutScript");
        Sound(ballOut, "Klax");
        var outScript = ballOut.GetComponent<BallOutScript>();
        outScript.Klax = new AudioClip("Klax", 1);
        outScript.Drama = new AudioClip("Drama", 2);
        outScript.Koin = new AudioClip("Koin", 1);
        outScript.Ball1 = balls[0]; outScript.Ball2 = balls[1]; outScript.Ball3 = balls[2];
        outScript.Ball12 = balls[3]; outScript.Ball22 = balls[4]; outScript.Ball32 = balls[5];
        // Only Ball1 to Ball3 start active; the second set waits inactive.
        foreach (var ball in balls.Skip(3)) ball.active = false;

        Sound(At("SongPlayer", 0, 0, 0), "Song").gameObject.AddComponent<SongPlayer>();
    }

    /// <summary>The table's object named after its script, made with that script on it the first time.</summary>
    static GameObject Part(string name, Type script = null)
    {
        // Find sees only active objects, so an inactive object of the same name is not reused and
        // a second one would be made.
        var o = GameObject.Find(name);
        if (o) return o;
        o = At(name, 0, 0, 0);
        // Without a type, the script type is looked up by the object's name in the assembly that
        // holds ScoreScript; a name with no such type gives null, and CreateInstance then throws.
        o.AddComponent((Component)Activator.CreateInstance(script ?? typeof(ScoreScript).Assembly.GetType(name)));
        return o;
    }

    static Light Lamp(string name)
    {
        // Lamps start switched off.
        var light = At(name, 0, 0, 0).AddComponent<Light>();
        light.enabled = false;
        return light;
    }
}
