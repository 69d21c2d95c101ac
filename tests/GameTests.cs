/*
 * Static state outlives each test: GameManager.currentGameState, GUIManager.isGameRestarted,
 * PlayerPrefs, AudioListener.pause and PlayGameServices.best are not cleared by Host.Reload, so
 * Load and some tests reset what they rely on, and the assembly attribute stops tests running side
 * by side. Time moves only through Host.Frame at a fixed 1/60 s, so Wait, Click and Tap are the
 * clock. Output swaps Console.Out to catch what Debug.Log prints.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameManager.GameState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene through Host and plays it with frames, taps, keys, contacts
// and the scene's buttons.
public class GameTests
{
    static GameManager Game => GameObject.Find("GameManager").GetComponent<GameManager>();
    static GameObject Player => GameObject.Find("Player");
    static GameObject Floor => GameObject.Find("Floor");
    /// <summary>
    /// activeSelf leaves out the templates and any rocket sitting inactive in a pool.
    /// </summary>
    static GameObject[] Rockets => Host.Objects.Where(o => o.activeSelf && o.GetComponent<RocketMovement>() != null).ToArray();
    static GameObject Rocket(string name) => Rockets.First(r => r.name.StartsWith(name));
    static string Panels => string.Join(",", Game.GUI.panels.Where(p => p.activeSelf).Select(p => p.name));

    /// <summary>
    /// Resets statics that outlive a reload: a test that ended FINISHED would otherwise leave the
    /// next one starting from FINISHED.
    /// </summary>
    static void Load(float timeFactor = 0)
    {
        GUIManager.isGameRestarted = false;
        GameManager.currentGameState = PAUSED;
        Scene.TimeFactor = timeFactor;
        Host.Load(Scene.Build);
        Host.Frame();
    }

    /// <summary>
    /// One frame per sixtieth of a second: Wait(1.25f) runs 75 frames.
    /// </summary>
    static void Wait(float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
            Host.Frame();
    }

    static void Click(string button) { Scene.Buttons[button](); Host.Frame(); }
    /// <summary>
    /// Host.Tap only sets a flag; the frame delivers it to Update and clears it.
    /// </summary>
    static void Tap() { Host.Tap(); Host.Frame(); }
    /// <summary>
    /// Play makes the state STARTED, and the first tap turns it to RUNNING.
    /// </summary>
    static void Run() { Load(); Click("Play"); Tap(); }

    static string Output(Action act)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        act();
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void OpensOnTheHomePanelAlone()
    {
        Load();
        Assert.Equal("Home", Panels);
    }

    [Fact]
    public void NextAndPreviousMoveOnePanelAndWrapRound()
    {
        Load();
        Click("Previous");
        Assert.Equal("GameOver", Panels);
        Click("Next");
        Assert.Equal("Home", Panels);
        Click("Next");
        Assert.Equal("InGame", Panels);
    }

    [Fact]
    public void PlayPlacesFiveRocketsThatWaitForTheFirstTap()
    {
        Load();
        Click("Play");
        Assert.Equal(("InGame", STARTED, 0.2f), (Panels, GameManager.currentGameState, Game.Music.audio.volume));
        Vector3[] placed = Rockets.Select(r => r.transform.position).ToArray();
        Assert.Equal(5, Rockets.Count(r => r.GetComponent<RocketMovement>().rocketType == RocketMovement.RocketType.NORMAL));
        // -2 and 3 are the minScreenY and maxScreenY that Scene sets; the template stands at x 2.
        Assert.All(placed, p => Assert.True(p.x > Game.normalRocket.transform.position.x && p.y >= -2 && p.y <= 3));
        // Positions hold for 300 frames because rockets wait for RUNNING and the game is only
        // STARTED.
        Wait(5);
        Assert.Equal(placed, Rockets.Select(r => r.transform.position));
    }

    [Fact]
    public void FirstTapAfterPlayRunsAndLaterTapsJump()
    {
        Load();
        // PlayerMovement ignores taps until StartPlayer sets its playing flag.
        Tap();
        Assert.Equal(PAUSED, GameManager.currentGameState);
        Click("Play");
        Tap();
        Assert.Equal((RUNNING, 0f), (GameManager.currentGameState, Player.GetComponent<Rigidbody2D>().velocity.y));
        // Only this second tap jumps, setting vertical velocity to jumpVelocity; Rigidbody2D has
        // no gravity here, so it stays there.
        Tap();
        Assert.Equal(Game.player.jumpVelocity, Player.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void RunningRocketsSpawnOnTheirTimersAndFlyLeft()
    {
        Run();
        GameObject normal = Rockets[0];
        float x = normal.transform.position.x;
        Wait(1.25f);
        // 3.75 in 75 frames is 3 units a second, 0.05 a frame; the 2 is decimal places.
        Assert.Equal(x - 3.75, normal.transform.position.x, 2);
        Assert.Equal(8, Rockets.Count(r => r.name.StartsWith("Rocket")));
        Wait(3.25f);
        GameObject fast = Rocket("FRocket");
        x = fast.transform.position.x;
        Wait(1);
        Assert.Equal(x - 4.5, fast.transform.position.x, 2);
        Assert.DoesNotContain(Rockets, r => r.name.StartsWith("HRocket"));
        Wait(14.5f);
        Assert.NotNull(Rocket("HRocket"));
    }

    [Fact]
    public void RocketsTouchingLeftBoundaryOrFloorGoBackToTheirPools()
    {
        Run();
        Wait(4.1f);
        GameObject normal = Rocket("Rocket"), fast = Rocket("FRocket");
        // Boundary and floor are both triggers, so these contacts arrive as OnTriggerEnter2D on
        // each side.
        Host.Touch(normal, GameObject.Find("LeftBoundary"));
        Host.Touch(fast, Floor);
        Assert.False(normal.activeSelf || fast.activeSelf);
        Assert.Contains(normal, Game.normalRocketPool);
        Assert.Contains(fast, Game.fastRocketPool);
    }

    [Fact]
    public void LandingOnARocketSinksItAndScoresOnce()
    {
        Run();
        GameObject rocket = Rockets[0];
        Host.Touch(Player, rocket);
        // Neither the player's nor the rocket's collider is a trigger, so both contacts are
        // collisions; the second must not score again.
        Host.Touch(Player, rocket);
        Wait(1.5f);
        Assert.Equal((1, "1", false), (Game.Score, Game.GUI.LblScoreIngame.text, rocket.activeSelf));
        Assert.Contains(rocket, Game.normalRocketPool);
        // Reactivating sends OnEnable; the unchanged y over 30 frames shows it no longer sinks.
        rocket.SetActive(true);
        Vector3 handedOut = rocket.transform.position;
        Wait(0.5f);
        Assert.Equal(handedOut.y, rocket.transform.position.y);
        Assert.True(rocket.transform.position.x < handedOut.x);
    }

    [Fact]
    public void CameraFollowsThePlayerRightwardAtHeightOneUntilTheEnd()
    {
        Run();
        Transform camera = GameObject.Find("Main Camera").transform;
        Player.transform.position = new Vector3(5, -1, 0);
        Wait(2);
        // Rounded because SmoothDamp only nears its target; the camera matches the player's x but
        // holds its own height of 1 against the player's -1.
        Assert.Equal((5.0, 1.0), (Math.Round(camera.position.x, 2), Math.Round(camera.position.y, 2)));
        Player.transform.position = new Vector3(2, -1, 0);
        Wait(1);
        Assert.Equal(5, camera.position.x, 2);
        Host.Touch(Player, Floor);
        Player.transform.position = new Vector3(9, -1, 0);
        Wait(1);
        Assert.Equal(5, camera.position.x, 2);
    }

    [Fact]
    public void PlayerEnteringBuildingOrWaterMakesTheNextOne()
    {
        Load();
        Host.Touch(Floor, GameObject.Find("Building"));
        Assert.Null(GameObject.Find("Building(Clone)"));
        Host.Touch(Player, GameObject.Find("Building"));
        Host.Touch(Player, GameObject.Find("WaterTrigger"));
        // Each copy is one width, 10, right of its template: building x 0 gives 10 and water x 5
        // gives 15, heights kept.
        Assert.Equal(new Vector3(10, -2, 0), GameObject.Find("Building(Clone)").transform.position);
        Assert.Equal(new Vector3(15, -3, 0), GameObject.Find("Water(Clone)").transform.position);
    }

    [Fact]
    public void FloorEndsTheRunOnceAndKeepsTheBestOnlyWhenBeaten()
    {
        // 41 beats the single point scored, so the saved best stays; 0 does not, so it becomes 1.
        foreach (int best in new[] { 41, 0 })
        {
            PlayerPrefs.SetInt("BestScore", best);
            Run();
            Host.Touch(Player, Rockets[0]);
            Wait(0.1f);
            Host.Touch(Player, Floor);
            // This second Floor contact finds the state FINISHED and is ignored.
            Host.Touch(Player, Floor);
            Assert.Equal((FINISHED, "GameOver", "1", Math.Max(best, 1).ToString()),
                (GameManager.currentGameState, Panels, Game.GUI.LblScoreEndGame.text, Game.GUI.LblBestScoreEndGame.text));
        }
        Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
        // PlayGameServices.best lives for the whole process and only rises, so it can still read
        // 41 after the saved best fell to 1.
        Assert.Contains("best 41", Output(() => Click("Leaderboard")));
    }

    [Fact]
    public void EveryFourthGameShowsTheInterstitial()
    {
        // The counter lives in PlayerPrefs, which outlast tests, so it is reset; Play and two
        // Restarts make three games without the ad, and the fourth shows it.
        PlayerPrefs.SetInt("showing_interstial", 0);
        Load();
        Assert.DoesNotContain("Interstitial", Output(() => { Click("Play"); Click("Restart"); Click("Restart"); }));
        Assert.Contains("Interstitial ad shown", Output(() => Click("Restart")));
    }

    [Fact]
    public void RestartStartsAGameAtOnceAndHomeShowsTheHomePanel()
    {
        Run();
        Host.Touch(Player, Floor);
        Click("Restart");
        Assert.Equal(("InGame", STARTED, 5), (Panels, GameManager.currentGameState, Rockets.Length));
        Click("Home");
        Assert.Equal(("Home", 0), (Panels, Rockets.Length));
    }

    [Fact]
    public void LeaderboardRateAndShareOpenWhatTheSceneNames()
    {
        Load();
        PlayerPrefs.SetInt("BestScore", 12);
        var settings = GameObject.Find("GameSettings").GetComponent<GoogleMobileAdsDemoScript>();
        Assert.Contains("Leaderboard " + settings.AndroidLeaderboard + " AllTime", Output(() => Click("Leaderboard")));
        Assert.Contains("OpenURL " + settings.rateButtonLink, Output(() => Click("Rate")));
        // The share link URL-encodes the caption, so the spaces around the score appear as %20.
        Assert.Contains("&caption=I%20scored%2012%20in%20", Output(() => Click("Share")));
    }

    [Fact]
    public void SoundTogglesThePauseAndTheButtonSprite()
    {
        // The pause flag is static, so it is cleared for the first click to turn sound off.
        AudioListener.pause = false;
        Load();
        var button = GameObject.Find("SoundButton").GetComponent<UnityEngine.UI.Image>();
        Click("Sound");
        Assert.Equal((true, Game.GUI.SoundButtonOffSprite), (AudioListener.pause, button.sprite));
        Click("Sound");
        Assert.Equal((false, Game.GUI.SoundButtonOnSprite), (AudioListener.pause, button.sprite));
    }

    [Fact]
    public void EscapeQuits()
    {
        Load();
        Assert.False(Host.HasQuit);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void AutoScreenshotWritesAPngOnlyWhenTimeFactorIsOverTwo()
    {
        DirectoryInfo folder = Directory.CreateDirectory("/Users/player/Desktop/ShotsNew");
        Array.ForEach(folder.GetFiles(), file => file.Delete());
        // At time factor 2 nothing is written in 3 seconds; at 2.5 the first file appears between
        // 2.4 and 2.6 seconds, the second by 5.2.
        Load(2);
        Wait(3);
        Load(2.5f);
        Wait(2.4f);
        Assert.Empty(folder.GetFiles());
        Wait(0.2f);
        // A PNG file starts with one non-letter byte followed by the letters PNG, so characters 1
        // to 3 check the format.
        Assert.Equal("PNG", File.ReadAllText(folder.GetFiles().Single().FullName).Substring(1, 3));
        Wait(2.6f);
        Assert.Equal(2, folder.GetFiles().Length);
    }
}
