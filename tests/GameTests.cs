/*
 * Each test drives the game through the same commands the console start uses, then checks
 * positions, rotations and the time text. The test class constructor rebuilds the scene "Main"
 * before each test. Positions are read as complex numbers, giving a distance from the origin (the
 * lane) and an angle in degrees. The tests share static state, so parallel runs are turned off:
 * the scene list, the pressed keys, GameManager.gameOver and the screen size.
 */
using System.Linq;
using Complex = System.Numerics.Complex;
using UnityEngine;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each one starts on a freshly built scene.
    /// </summary>
    public GameTests() => Load();

    private static Transform Player => GameObject.FindGameObjectWithTag("Player")?.transform;
    private static Transform[] Spikes => Engine.scene.Select(o => o.transform).Where(t => t.parent == manager.spikeHolder).ToArray();
    private static double Radius(Transform t) => new Complex(t.position.x, t.position.y).Magnitude;
    /// <summary>
    /// Phase is in radians in (-π, π], so this gives -180 to 180 degrees; (1.375, -2.38) gives
    /// radius 2.75 and about -60.
    /// </summary>
    private static float Angle(Transform t) => (float)new Complex(t.position.x, t.position.y).Phase / Mathf.Deg2Rad;

    private static void LoseRound()
    {
        // On lane 6, 30 degrees ahead of the player.
        Object.Instantiate(manager.spikePrefab, new Vector2(1.375f, -2.38f), Quaternion.identity, manager.spikeHolder);
        Command("wait 1");
    }

    [Fact]
    public void PlayerCirclesLaneSixFacingItsWay()
    {
        Command("wait 1");
        Assert.Equal(2.75, Radius(Player), 0.01);
        // The player faces its angle round the circle plus 90, the counterclockwise tangent.
        Assert.Equal(5.5 + 90, Player.rotation.z, 0.1);
        Assert.Equal(5.5, Angle(Player), 0.1);
    }

    [Fact]
    public void SpaceTurnsThePlayerBack()
    {
        Command("space");
        // Here the expected facing is the angle minus 90, the clockwise tangent.
        Assert.Equal(268.4 - 90, Player.rotation.z, 0.1);
    }

    [Fact]
    public void UpAndDownChangeLaneNeverPastTwoOrSix()
    {
        // Lane n lies at radius 0.5n - 0.25, so 2.75 is lane 6 and 0.75 is lane 2. "down" at lane
        // 6 and the second "up" at lane 2 leave the radius unchanged.
        foreach (var (key, radius) in new[] { ("down", 2.75), ("up", 2.25), ("up", 1.75), ("up", 1.25), ("up", 0.75), ("up", 0.75), ("down", 1.25) })
        {
            Command(key);
            Assert.Equal(radius, Radius(Player), 0.01);
        }
    }

    [Fact]
    public void TimeTextCounts()
    {
        Command("wait 1.5");
        // 90 frames run, yet the text shows 1.48, which is about 89/60.
        Assert.Equal("<b>Time:</b> 1.48", manager.timeText.text);
    }

    [Fact]
    public void SpikeAppearsEverySpikeTimerOnALaneAwayFromThePlayer()
    {
        // 1.99 s rounds to 119 frames and 0.03 s adds 2, so the spike appears at frame 120 or 121.
        Command("wait 1.99");
        Assert.Empty(Spikes);
        Command("wait 0.03");
        Assert.Contains(Radius(Spikes[0]).ToString("0.00"), "0.75 1.25 1.75 2.25 2.75");
        // The spike lies more than about 10 degrees from the player.
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(Angle(Spikes[0]), Angle(Player))) > 9.9);
        Command("wait 2.1");
        Assert.Equal(2, Spikes.Length);
    }

    [Fact]
    public void SpikesSpin()
    {
        Command("wait 2.5");
        float facing = Spikes[0].rotation.z;
        Command("wait 0");
        // 3 degrees per frame matches the speed 180 set in Build times one 1/60 s frame.
        Assert.Equal(facing + 3, Spikes[0].rotation.z, 0.01);
    }

    [Fact]
    public void SpikeOnThePlayersPathEndsTheRound()
    {
        LoseRound();
        string text = manager.timeText.text;
        Command("wait 3");
        Assert.True(Player == null && GameManager.gameOver);
        Assert.Equal(text, manager.timeText.text);
        // Four seconds pass in all, past the 2 s spike timer, yet only the spike placed by hand
        // remains.
        Assert.Single(Spikes);
    }

    [Fact]
    public void RestartBeginsANewRound()
    {
        LoseRound();
        Command("restart");
        Assert.False(GameManager.gameOver);
        Assert.Equal("<b>Time:</b> 0.00", manager.timeText.text);
        Assert.Equal(-88.4, Angle(Player), 0.1);
    }

    [Fact]
    public void UIScalerSizesTheUIToTheScreen()
    {
        Screen.width = 1000;
        Screen.height = 500;
        Command("wait 0");
        Assert.Equal(new Vector2(200, 50), scaler.restart.sizeDelta);
        Assert.Equal(new Vector2(40, 40), scaler.creditsL.sizeDelta);
    }

    [Fact]
    public void CheckAngleHoldsWithinTenDegreesOnEitherSidePast360()
    {
        Command("wait 1");
        var snake = GameObject.FindGameObjectWithTag("Player").GetComponent<SnakeMove>();
        // With the player at 5.5 degrees, 0 and 14 lie within 10 of it. 16 is 10.5 off and 350 is
        // 15.5 off across 360.
        Assert.True(snake.checkAngle(0) && snake.checkAngle(14));
        Assert.False(snake.checkAngle(350) || snake.checkAngle(16));
    }
}
