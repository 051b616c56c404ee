using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoringTests
{
    [Fact]
    public void BumperAddsTwoThousandAndTheScoreTextShowsIt()
    {
        Engine.Reset();
        var scoreObject = new GameObject("Score");
        scoreObject.AddComponent<GUIText>();
        var score = scoreObject.AddComponent<ScoreScript>();
        var bumper = new GameObject("Bumper");
        bumper.AddComponent<AudioSource>();
        bumper.AddComponent<Light>();
        bumper.AddComponent<NormalBump>().score = score;
        var ball = new GameObject("Ball1");
        ball.AddComponent<Rigidbody>();
        var collider = ball.AddComponent<Collider>();
        Engine.Frame();

        bumper.SendMessage("OnTriggerEnter", collider);
        Engine.Frame();

        Assert.Equal(2000, ScoreScript.points);
        Assert.Equal("Score: 2000", scoreObject.guiText.text);
    }
}
