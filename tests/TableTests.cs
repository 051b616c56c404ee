/*
 * Drives the table scene Game0 by entering trigger zones, pressing keys and waiting, then reads
 * balls, parts, score and camera back from the engine's objects. Ball1 starts each run at
 * (-1.6762, 0.0911, -0.8073), and many expected vectors are built from that position so the
 * arithmetic of each push can be followed. Statics set by a test before a Run shape the scene that
 * Run loads.
 */
using UnityEngine;
using Xunit;

public class TableTests
{
    /// <summary>
    /// Both helpers read the first object that Play.Object finds with that name.
    /// </summary>
    static Vector3 Velocity(string ball) => Play.Object(ball).rigidbody.velocity;
    static Vector3 Position(string name) => Play.Object(name).transform.position;

    /// <summary>
    /// Compares each axis to three decimal places, since the expectations are written from rounded
    /// inputs.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    [Fact]
    public void PlungerHeldDownShrinksTheSpringAndLaunchesTheBallInTheShooterLane()
    {
        using var play = new Play();
        // The plunger key is held for 1.5 seconds, then released while the ball is inside the
        // launch trigger.
        var output = play.Run("wait 0.1\npress down\nwait 1.5\nshow ShooterScript\nshow Spring\nshow Instructions\n" +
                              "enter TriggerControl Ball1\nrelease down\nshow Ball1\nshow ShooterScript", "Game0");
        // While held, the shooter has moved 0.225 down and 0.225 along z, and the spring stands at
        // half height.
        Assert.Contains("ShooterScript: active True, position (0, -0.225, 0.225)", output);
        Assert.Contains("scale (1, 0.5, 1)", output);
        Assert.Contains("Instructions: active False", output);
        // The release gives the ball a velocity of (0, 6, -6) and returns the shooter to its rest
        // position.
        Assert.Contains("velocity (0, 6, -6)", output);
        Assert.Contains("ShooterScript: active True, position (0, 0, 0)", output);
    }

    [Fact]
    public void FlipperFlingsTheBallFromItsReferenceAndKickersAndBarrierFollowAllowthru()
    {
        using var play = new Play();
        // Press left while the ball is inside the left flipper's trigger.
        play.Run("wait 0.1\nenter TriggerControlLeft Ball1\npress left", "Game0");
        // ReferenceLeft (-0.4, -1, 1.2), Ball1 (-1.6762, 0.0911, -0.8073): dx 1.2762, dy -1.0911 * 1.4142.
        var dx = 1.2762f; var dy = -1.0911f * 1.4142f;
        // With dy about -1.5430, the expected velocity is about (30.86, 19.14, -19.14), and the
        // ball is also moved to about (-0.1332, 1.0483, -1.7645).
        Near(new Vector3(-20 * dy, 15 * dx, -15 * dx), Velocity("Ball1"));
        Near(new Vector3(-1.6762f - dy, 0.0911f + 0.75f * dx, -0.8073f - 0.75f * dx), Position("Ball1"));
        // The pressed flipper's actuator turns to 300 degrees about y, which is 60 degrees back
        // from zero.
        Assert.Equal(300f, Play.Object("MoveLeftActuator").transform.rotation.eulerAngles.y, 2);
        Assert.True(FastControl.allowthru);

        // The release drops the ball 0.5 below where the press put it, to about 0.5483, sets its z
        // speed to 5, and turns the actuator back to zero.
        play.Run("wait 0.1\nenter TriggerControlLeft Ball1\npress left\nrelease left", "Game0");
        Assert.Equal(5f, Velocity("Ball1").z, 3);
        Assert.Equal(0.0911f + 0.75f * dx - 0.5f, Position("Ball1").y, 3);
        Assert.Equal(0f, Play.Object("MoveLeftActuator").transform.rotation.eulerAngles.y, 2);

        var output = play.Run("wait 0.1\nenter TriggerControlLeftTop Ball1\npress left\nshow Ball1\nenter FastControl Ball1\nshow Ball1\n" +
                              "exit TriggerControlLeftTop Ball1\nenter FastControl Ball1\nshow Ball1", "Game0");
        // The kick gives 20, capped at 12 by RotateBall on the next frame; the barrier lets it through, then turns it back.
        var shown = output.Split('\n').Where(l => l.Contains("velocity")).ToArray();
        // The three velocity lines come from the three shows, in order; the carriage return is
        // trimmed so the match does not depend on line endings.
        Assert.Equal(new[] { "  velocity (0, 0, -20), gravity True", "  velocity (0, 0, -12), gravity True", "  velocity (0, 0, 12), gravity True" },
            shown.Select(l => l.TrimEnd('\r')));
    }

    [Fact]
    public void BumpersLightsAndCannonAddTheirPointsToTheScore()
    {
        using var play = new Play();
        // The bumper's light is on right after the hit and off 0.6 seconds later; the cannon's
        // emitter is on at first and off 0.2 seconds later.
        var output = play.Run("wait 0.1\nenter NormalBump Ball1\nshow NormalBump\nwait 0.6\nshow NormalBump\nenter TriggerLight Ball1\n" +
                              "enter TriggerLight2 Ball1\nenter LightControl Ball1\nenter PassingScore Ball1\nenter CannonBall Ball1\n" +
                              "show CannonFire\nwait 0.2\nshow CannonFire\nshow", "Game0");
        Assert.Contains("light on", output);
        Assert.Contains("light off", output);
        Assert.Contains("emitting True", output);
        Assert.Contains("emitting False", output);
        // The enters in this run add up to 10100 points.
        Assert.Contains("GUIText Score: Score: 10100", output);
        Assert.Equal(10100, ScoreScript.points);

        // A new run starts the score over: the bumper alone gives 2000, which the Score text shows
        // too.
        play.Run("wait 0.1\nenter NormalBump Ball1", "Game0");
        Assert.Equal(2000, ScoreScript.points);
        Assert.Equal("Score: 2000", Play.Object("Score").guiText.text);
        // The bumper sits at the origin: the ball leaves at speed 5 along the angle from it.
        var angle = Mathf.Atan2(0.0911f * 1.4142f, -1.6762f);
        // Here the angle is about 3.065 radians, so the expected velocity is about (-4.985, 0.383,
        // -0.383).
        Near(new Vector3(5 * Mathf.Cos(angle), 5 * Mathf.Sin(angle), -5 * Mathf.Sin(angle)), Velocity("Ball1"));
    }

    [Fact]
    public void MagnetsTunnelsTurbinesTeleportFlapsSwitchersAndLightMapsMoveTheTable()
    {
        using var play = new Play();
        // Entering the first magnet holds the ball at its centre with gravity off; after 1.1
        // seconds the next stay throws it on.
        var output = play.Run("wait 0.1\nenter Sphere1 Ball1\nshow Ball1\nwait 1.1\nstay Sphere1 Ball1\nshow Ball1", "Game0");
        Assert.Contains("Ball1: active True, position (-1.5, 0.3, -0.5)", output);
        Assert.Contains("gravity False", output);
        // The way from Sphere1 at (-1.5, 0.3, -0.5) to (1.5, 0.6, -1) is (3, 0.3, -0.5). Thirty
        // times that is (90, 9, -15), about 91.68 long, and cutting it to 12 leaves about (11.78,
        // 1.18, -1.96).
        Near(new Vector3(1.5f, 0.6f, -1f), Position("Ball1"));
        // Thrown at 30 times the way to Sphere11, then capped at speed 12 by RotateBall.
        Near(new Vector3(90, 9, -15).normalized * 12, Velocity("Ball1"));
        // Gravity is back on once the ball has been thrown.
        Assert.True(Play.Object("Ball1").rigidbody.useGravity);
        // The magnet's clip starts on the first step the ball is held and is not restarted by the next.
        output = play.Run("wait 0.1\nenter Sphere2 Ball1\nstay Sphere2 Ball1\nshow Sphere2\nwait 0.5\nstay Sphere2 Ball1\nwait 0.7\nshow Sphere2", "Game0");
        // The pattern needs the Magnet clip reported as playing at the first show and as silent at
        // the later one, 1.2 seconds on.
        Assert.Matches("sound playing Magnet(.|\n)*sound silent", output);

        // Tunnels and turbines set fixed velocities; the five shows print them in order, each
        // trimmed of indentation and carriage return.
        output = play.Run("wait 0.1\nenter TriggerTunelMarmol Ball1\nshow Ball1\nenter TriggerTurbina Ball1\nshow Ball1\nenter TriggerTurbinaOut Ball1\n" +
                          "stay TriggerTurbinaOut Ball1\nshow Ball1\nexit TriggerTurbinaOut Ball1\nshow Ball1\nenter TriggerTunelPared Ball1\n" +
                          "enter TriggerTurbinaOutSimple Ball1\nshow Ball1", "Game0");
        var shown = output.Split('\n').Where(l => l.Contains("velocity")).Select(l => l.Trim()).ToArray();
        // While the ball stays in the turbine outlet it is held at (0, -0.2, 0) without gravity,
        // and leaving gives gravity back; the last line also keeps gravity on.
        Assert.Equal(new[] { "velocity (0, 0.8, -0.8), gravity False", "velocity (0, 0.8, 0.8), gravity False", "velocity (0, -0.2, 0), gravity False",
            "velocity (0, -0.2, 0), gravity True", "velocity (0, 0.8, -0.8), gravity True" }, shown);

        // Three balls entering the flap counter lower the left flap to y -0.2; a fourth entry
        // raises both flaps to y 0.1.
        output = play.Run("wait 0.1\nenter ENDTriggerControl Ball2\nenter FlapCounter Ball1\nenter FlapCounter Ball2\nenter FlapCounter Ball3\nshow ClosingFlapLeft\n" +
                          "enter FlapCounter Ball1\nshow ClosingFlapLeft\nshow ClosingFlapRight\nwait 1.1\nshow Ball2\nshow SwitcherControl\n" +
                          "show SwitcherControl2\nshow SwitcherControl4\nwait 2\nshow ChangeLights\nenter CannonBall Ball1\nwait 0.1", "Game0");
        Assert.Contains("ClosingFlapLeft: active True, position (-0.5, -0.2, 1)", output);
        Assert.Contains("ClosingFlapLeft: active True, position (-0.5, 0.1, 1)", output);
        Assert.Contains("ClosingFlapRight: active True, position (0.5, 0.1, 1)", output);
        // Ball2, which passed the end trigger, is found at this position 1.1 seconds later.
        Assert.Contains("Ball2: active True, position (1.2293, -0.9616, 0.4781)", output);
        Assert.Contains("SwitcherControl: active True, position (0, 0, 0), rotation (0, 50, 0)", output);
        Assert.Contains("SwitcherControl2: active True, position (0, 0, 0), rotation (0, 50, 0)", output);
        // Two switchers turn to 50 degrees and the fourth to 310, which is 50 degrees the other
        // way.
        Assert.Contains("SwitcherControl4: active True, position (0, 0, 0), rotation (0, 310, 0)", output);
        Assert.Contains("texture _LightMap = alpha 03", output);
        // The cannon leaves Ball1 moving at a speed of 12.
        Assert.Equal(12f, Velocity("Ball1").magnitude, 3);
    }

    [Fact]
    public void CameraFollowsTheSettingsAndPauseStopsTime()
    {
        using var play = new Play();
        // These statics are set before the scene loads, so the scene starts with this camera setup
        // and the faster speed.
        GUISettingss.dynamicCamera = true; GUISettingss.topCamera = false; GUISettingss.ballTrail = false; GUISettingss.fasterBall = true;
        // p pauses the game and the one-second wait passes while paused; down resumes, and after
        // up the table is animating.
        var output = play.Run("wait 0.1\nshow Main Camera\nshow Trail1\npress p\nshow Paused\nwait 1\npress down\nshow Paused\npress up\nshow ParentTable", "Game0");
        Assert.Contains("Main Camera: active True, position (-0.1515, 1.2609, 3.4921)", output);
        Assert.Contains("field of view 40", output);
        Assert.Contains("Trail1: active False", output);
        Assert.Contains("Paused: active True", output);
        Assert.Contains("Paused: active False", output);
        Assert.Contains("animating True", output);
        Assert.Equal(1.25f, Time.timeScale);
        // Time.time stays below 0.3 although 1.1 seconds were waited, so the paused second did not
        // count.
        Assert.True(Time.time < 0.3f, "time stood still while paused");

        GUISettingss.dynamicCamera = false; GUISettingss.topCamera = true; GUISettingss.ballTrail = true; GUISettingss.fasterBall = false;
        // In the other setup, top camera gives a higher position and a 60-degree view, and space
        // also pauses, leaving timeScale at 0.
        output = play.Run("wait 0.1\nshow Main Camera\nshow Trail1\npress space\nshow Paused", "Game0");
        Assert.Contains("Main Camera: active True, position (-0.1515, 3.7162, 3.3386)", output);
        Assert.Contains("field of view 60", output);
        Assert.Contains("Trail1: active True", output);
        Assert.Contains("Paused: active True", output);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void LostBallEndsTheLockedGameAndBehindTheCheckTurnsPassBetweenPlayers()
    {
        using var play = new Play();
        // While locked, losing the ball shows Game Over, and about two seconds later the game
        // moves to the About screen.
        var output = play.Run("wait 0.1\nenter BallOutScript Ball1\nshow GameOver\nwait 2.1", "Game0");
        Assert.Contains("GameOver: active True", output);
        Assert.Contains("Loaded scene About", output);

        GUIAbout.unlocked = true;
        // Unlocked, passing the end and start triggers before the ball is lost puts a ball back at
        // its start position three seconds later, and Game Over stays hidden.
        output = play.Run("wait 0.1\nenter ENDTriggerControl Ball1\nwait 1.1\nenter INITTriggerControl Ball1\nenter BallOutScript Ball1\nwait 3.1\nshow Ball1\nshow GameOver", "Game0");
        Assert.Contains("Ball1: active True, position (-1.6762, 0.0911, -0.8073)", output);
        Assert.Contains("GameOver: active False", output);

        // Losing the ball in a fresh run ends this unlocked game on the Scores screen.
        output = play.Run("wait 0.1\nenter BallOutScript Ball1\nwait 2.1", "Game0");
        Assert.Contains("Loaded scene Scores", output);

        GUISettingss.selectionPlayers = 1;
        // With two players, Ball1 belongs to player 1 and Ball12 to player 2. The bumper is hit
        // during player 1's turn and the cannon's 5000 during player 2's.
        output = play.Run("wait 0.1\nshow\nenter NormalBump Ball1\nenter BallOutScript Ball1\nshow\nshow Ball1\nshow Ball12\n" +
                          "enter CannonBall Ball12\nwait 0.2\nenter BallOutScript Ball12\nwait 2.1\nshow\nwait 2.1", "Game0");
        Assert.Contains("GUIText Players: Player 1", output);
        Assert.Contains("GUIText Players: Player 2", output);
        Assert.Contains("Ball1: active False", output);
        Assert.Contains("Ball12: active True", output);
        Assert.Contains("GUIText Players: Player 2 is the Winner", output);
        Assert.Contains("Loaded scene Scores", output);
        // ScoreScript.points ends at 5000, player 2's cannon score.
        Assert.Equal(5000, ScoreScript.points);

        // Neither player scores, so the game ends in a tie.
        output = play.Run("wait 0.1\nenter BallOutScript Ball1\nenter BallOutScript Ball12\nwait 2.1\nshow", "Game0");
        Assert.Contains("GUIText Players: Tied Score", output);
    }
}
