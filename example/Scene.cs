/*
 * Builds the object graph the game scripts expect and wires their references by hand each time
 * Host loads or reloads the scene. Every object registers itself in Host.Objects through the
 * GameObject constructor, so Build belongs after Host has cleared its lists. The rocket templates
 * are left inactive, so Host sends them no Start or Update. Buttons is replaced on every build, so
 * its closures reach the current GameManager and GUIManager, never those of an earlier load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The scene that Unity would load: its objects, their components and the fields the scripts read,
// in the order they start (GameManager first, GUIManager last), and the OnClick lists of its buttons.
public static class Scene
{
    /// <summary>
    /// Copied into AutoScreenshot once per build, so a change takes effect at the next load.
    /// </summary>
    public static float TimeFactor;
    public static Dictionary<string, Action> Buttons;

    public static void Build()
    {
        var game = Add<GameManager>("GameManager");
        game.minDistance = 2;
        game.maxDistance = 4;
        game.minY = -1;
        game.maxY = 1;
        game.minScreenY = -2;
        game.maxScreenY = 3;
        game.Music = Add<MusicManager>("Music");
        // MusicManager.SetVolume goes through the audio property, which is
        // GetComponent<AudioSource>; without this component it would be null.
        game.Music.gameObject.AddComponent<AudioSource>();
        game.SFX = Add<SoundManager>("SFX");
        game.player = Add<PlayerMovement>("Player", tag: "Player");
        game.player.Game = game;
        // PlayerMovement jumps by writing rigidbody2D.velocity, and Host.Touch reads a Collider2D
        // on both objects, so each object that can be touched needs one.
        game.player.gameObject.AddComponent<Rigidbody2D>();
        game.player.gameObject.AddComponent<Collider2D>();
        game.normalRocket = Rocket("NormalRocket", RocketMovement.RocketType.NORMAL, game);
        game.fastRocket = Rocket("FastRocket", RocketMovement.RocketType.FAST, game);
        game.homingRocket = Rocket("HomingRocket", RocketMovement.RocketType.HOMING, game);

        var camera = Add<Camera>("Main Camera", 0, 1);
        camera.gameObject.AddComponent<FollowCamera>().target = game.player.transform;
        camera.gameObject.AddComponent<AutoScreenshot>().timeFactor = TimeFactor;
        // The parent is set before the local position, so (-9, 0) is relative to the camera: a
        // camera at (0, 1) puts the boundary at (-9, 1), and it moves with the camera.
        Add<Collider2D>("LeftBoundary", -9, 0, "LeftBoundary", camera.transform).isTrigger = true;
        Add<Collider2D>("Floor", 0, -4, tag: "Floor").isTrigger = true;

        var settings = Add<GoogleMobileAdsDemoScript>("GameSettings");
        settings.AndroidLeaderboard = "leaderboard_best_score";
        settings.rateButtonLink = "https://play.google.com/store/apps/details?id=com.example.game";
        settings.gameObject.AddComponent<Ads>();
        Add<PlayGameServicesDemo>("AndroidPlayServices");

        var background = Add<RepeatBackgroundManager>("Background");
        background.buildingWidth = 10;
        background.waterWidth = 10;
        // The live building doubles as the template RepeatBackgroundManager copies; a copy keeps
        // its height, -2, and stands one buildingWidth past the x it is given.
        var building = Add<GenerateNewBuilding>("Building", 0, -2);
        building.RepeatManager = background;
        building.gameObject.AddComponent<Collider2D>().isTrigger = true;
        background.building = building.gameObject;
        // Add<Transform> returns the transform the GameObject constructor made; WaterTrigger is a
        // child of Water, so copying Water copies its trigger too.
        background.water = Add<Transform>("Water", 5, -3).gameObject;
        var waterTrigger = Add<GenerateNewWater>("WaterTrigger", parent: background.water.transform);
        waterTrigger.RepeatManager = background;
        waterTrigger.gameObject.AddComponent<Collider2D>().isTrigger = true;

        var gui = Add<GUIManager>("GUI");
        game.GUI = gui;
        gui.Game = game;
        gui.SoundButtonOnSprite = new Sprite { name = "SoundOn" };
        gui.SoundButtonOffSprite = new Sprite { name = "SoundOff" };
        // Panels come straight from GameObject, at the origin with no parent, and all start
        // hidden; their order matters, as the labels and sound button are placed by index.
        gui.panels = new[] { new GameObject("Home"), new GameObject("InGame"), new GameObject("GameOver") };
        foreach (var panel in gui.panels)
            panel.SetActive(false);
        // Under Home, so GameObject.Find reaches it only while Home is shown.
        var soundButton = Add<Image>("SoundButton", parent: gui.panels[0].transform);
        soundButton.sprite = gui.SoundButtonOnSprite;
        gui.LblScoreIngame = Add<Text>("LblScoreIngame", parent: gui.panels[1].transform);
        gui.LblScoreEndGame = Add<Text>("LblScoreEndGame", parent: gui.panels[2].transform);
        gui.LblBestScoreEndGame = Add<Text>("LblBestScoreEndGame", parent: gui.panels[2].transform);

        Buttons = new Dictionary<string, Action>
        {
            ["Play"] = () => { gui.ShowNextPanel(); game.StartGame(); },
            ["Restart"] = gui.RestartGameButton,
            ["Home"] = gui.ShowHomeButton,
            ["Leaderboard"] = gui.ShowLeaderboardUI,
            ["Rate"] = gui.ShowRateButton,
            ["Share"] = gui.FacebookShareButton,
            ["Sound"] = () => gui.ToggleSoundButton(soundButton),
            ["Next"] = gui.ShowNextPanel,
            ["Previous"] = gui.ShowPreviousPanel,
        };
    }

    // A new object at a position (local to its parent), holding a component of type T; a Transform
    // is the one every object has.
    static T Add<T>(string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null) where T : Component, new()
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
    }

    // An inactive rocket template that the pools copy.
    static GameObject Rocket(string name, RocketMovement.RocketType type, GameManager game)
    {
        var movement = Add<RocketMovement>(name, 2);
        movement.Game = game;
        movement.rocketType = type;
        var animator = movement.gameObject.AddComponent<DownwardsAnimator>();
        animator.meRocket = movement;
        animator.game = game;
        movement.gameObject.AddComponent<Collider2D>();
        movement.gameObject.SetActive(false);
        return movement.gameObject;
    }
}
