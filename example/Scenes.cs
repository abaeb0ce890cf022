/*
 * Engine.Load calls Build through Engine.build on each scene load, after destroying the previous
 * roots that were not kept, and Build makes new objects each time: shared objects first, then the
 * free-play game for "menu" or the lane runner for any other name. Engine.Load sets its loading
 * flag around this call, so Awake and OnEnable of components added here wait until Build returns.
 * Each field set right after AddComponent is therefore in place before those calls, which then run
 * in creation order for components on active objects.
 */
using UnityEngine;

/// <summary>
/// Builds the build's two scenes in code, with the inspector's fields set: menu (free play) and
/// runner (lane runner).
/// </summary>
public static class Scenes
{
    public static void Build (string scene)
    {
        Make ("Settings").AddComponent<Settings> ();
        Make ("AdMob").AddComponent<AdMob> ();

        GameObject sounds = Make ("Sounds");
        BondAudioPlayer audioPlayer = sounds.AddComponent<BondAudioPlayer> ();
        // Both sources sit on the Sounds object, so GetComponent<AudioSource> there returns the
        // first one, oneShotSoundsSource, which is also first in sources.
        audioPlayer.oneShotSoundsSource = sounds.AddComponent<AudioSource> ();
        audioPlayer.loopSoundSource = sounds.AddComponent<AudioSource> ();
        audioPlayer.sources = new[] { audioPlayer.oneShotSoundsSource, audioPlayer.loopSoundSource };

        GameObject videos = Make ("Videos");
        RewardedVideoController vc = videos.AddComponent<RewardedVideoController> ();
        // The three dialogs start inactive, so components under them, such as RewardLabel's
        // UILabel, are not woken until their dialog is activated.
        vc.lockUI = Make ("LockOverlay", videos, active: false);
        vc.lockDialogUI = Make ("LockDialog", videos, active: false);
        vc.rewardDialogUI = Make ("RewardDialog", videos, active: false);
        vc.rewardAmountLabel = Make ("RewardLabel", vc.rewardDialogUI).AddComponent<UILabel> ();
        vc.successSound = Clip ("success");
        vc.denySound = Clip ("deny");

        GameObject menu = Make ("Menu");
        BondSelect select = menu.AddComponent<BondSelect> ();
        select.menuContainer = menu;
        GameObject backgrounds = Make ("Backgrounds", menu, active: false);
        GameObject vehicles = Make ("Vehicles", menu, active: false);
        // The same three Texture2D objects go to the background choices below and, in the menu
        // scene, to freePlay.bgTextures, so index i names the same background in both.
        Texture2D[] textures = { new Texture2D { name = "meadow" }, new Texture2D { name = "desert" }, new Texture2D { name = "snow" } };
        GameObject[] choices = { Make ("Meadow", backgrounds, active: false), Make ("Desert", backgrounds, active: false), Make ("Snow", backgrounds, active: false) };
        for (int i = 0; i < choices.Length; i++)
        {
            choices [i].AddComponent<UITexture> ().mainTexture = textures [i];
        }
        GameObject digger = Make ("Digger", vehicles, active: false);
        LockItem lockItem = digger.AddComponent<LockItem> ();
        // itemIndex 1 is also Digger's place in the vehicles item's children below, where Tractor
        // is 0.
        lockItem.lockOnStart = true;
        lockItem.itemIndex = 1;
        select.menuItems = new[]
        {
            new LevelItem { parent = backgrounds, children = choices },
            new LevelItem { parent = vehicles, children = new[] { Make ("Tractor", vehicles, active: false), digger } }
        };

        GameObject gift = Make ("Gift", menu);
        TimeBasedItem timeBasedItem = gift.AddComponent<TimeBasedItem> ();
        timeBasedItem.timeBetweenOperations = 10;
        timeBasedItem.available = true;
        timeBasedItem.timeIndicator = gift.AddComponent<UI2DSprite> ();
        Make ("Site", menu).AddComponent<BondOpenUrl> ().andoidURL = "https://example.com/more";
        Make ("Rate", menu).AddComponent<OpenUrl> ().andoidURL = "https://example.com/rate";

        // Game starts inactive, so nothing under it, including the BondGame or BondGame2 added
        // below, wakes during this load until something activates Game.
        GameObject game = Make ("Game", active: false);
        select.gameContainer = game;
        // A name missing from Engine.levels also builds the runner, while Application.loadedLevel
        // is left at -1.
        if (scene == "menu")
        {
            BondGame freePlay = game.AddComponent<BondGame> ();
            freePlay.bgTextures = textures;
            freePlay.levels = new[] { Level (game, "TractorLevel", "horn", false), Level (game, "DiggerLevel", "beep", true) };
        } else
        {
            BondGame2 runner = game.AddComponent<BondGame2> ();
            runner.groundTexture = Make ("Ground", game).AddComponent<UITexture> ();
            runner.groundTexture.mainTexture = new Texture2D { name = "road" };
            runner.gameOverSound = Clip ("gameover");
            runner.changeScoreSound = Clip ("score");
            runner.drivingLoopSound = Clip ("drive");

            GameObject uiObject = Make ("UI", game);
            UI ui = uiObject.AddComponent<UI> ();
            ui.scoreLabel = Make ("Score", uiObject).AddComponent<UILabel> ();
            ui.resultPanel = Make ("Result", uiObject, active: false);
            ui.bestScoreLabel = Make ("Best", ui.resultPanel).AddComponent<UILabel> ();

            GameObject player = Make ("Player", game);
            PlayerMove playerMove = player.AddComponent<PlayerMove> ();
            // Lane x positions -3, 0 and 3 match the x of the obstacles and score zones below.
            playerMove.movePositions = new[] { Make ("Left", game, -3).transform, Make ("Middle", game).transform, Make ("Right", game, 3).transform };
            playerMove.playerAnimation = Animation (player, "jump");
            player.AddComponent<Collider> ();

            // Rows of obstacles reach the player about every 2 seconds at the default gameSpeed.
            Zone (Obstacle (game, "Small1", ObstacleType.Small, 0, 20), "Bonus", 3, 3);
            Obstacle (game, "Big1", ObstacleType.Big, -3, 20);
            Zone (Obstacle (game, "Medium1", ObstacleType.Medium, 0, 40), "Penalty", -3, -2);
            Obstacle (game, "Big2", ObstacleType.Big, 3, 40);
            Obstacle (game, "Small2", ObstacleType.Small, -3, 60);
            Obstacle (game, "Big3", ObstacleType.Big, 0, 60);
            Obstacle (game, "Medium2", ObstacleType.Medium, 3, 60);

            // Obstacles keep the default 1 by 1 collider, so Overlap needs |dx| < (20 + 1) / 2 =
            // 10.5; this 20 wide box at y -10 therefore spans all three lanes.
            GameObject destroyer = Make ("Destroyer", game, 0, -10);
            destroyer.tag = "ObstacleDestroyer";
            destroyer.AddComponent<Collider> ().size = new Vector2 (20, 1);
        }
    }

    static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject (name);
        // The parent is tested through Object's bool conversion, so a null or destroyed parent
        // gives a root object; parent is set before localPosition, and x and y are relative to it.
        go.transform.parent = parent ? parent.transform : null;
        go.transform.localPosition = new Vector3 (x, y);
        // This runs before any component exists, so no OnDisable is sent; components added later
        // are not woken while the object or an ancestor is inactive.
        go.SetActive (active);
        return go;
    }

    static AudioClip Clip (string name)
    {
        // Only the name is set; the AudioSource stub prints it in place of sound.
        return new AudioClip { name = name };
    }

    static SpriteAnimation Animation (GameObject go, string frames)
    {
        SpriteAnimation animation = go.AddComponent<SpriteAnimation> ();
        // Frames are named from the prefix, for example jump1 and jump2; showing frame 0 at once
        // lets the screen print name a sprite before Play runs.
        animation.sprite = go.AddComponent<UI2DSprite> ();
        animation.frames = new[] { new Sprite { name = frames + "1" }, new Sprite { name = frames + "2" } };
        animation.sprite.sprite2D = animation.frames [0];
        return animation;
    }

    static GameObject Level (GameObject game, string name, string action1Sound, bool action1Loop)
    {
        // Levels start inactive under Game, so their Item and other components wake only when the
        // level is activated.
        GameObject level = Make (name, game, active: false);
        Item item = level.AddComponent<Item> ();
        item.action1Sound = Clip (action1Sound);
        item.action1Loop = action1Loop;
        item.action2Sound = Clip ("engine");
        item.actionTimer = 1;
        item.groundTexture = Make ("Ground", level).AddComponent<UITexture> ();
        item.pressButtons = new[] { Make ("Pedal", level).AddComponent<PressButton> () };
        // Only a looping action1, here DiggerLevel, gets the Lights animation; TractorLevel's
        // action1Animation stays null.
        if (action1Loop)
        {
            item.action1Animation = Animation (Make ("Lights", level), "lights");
        }
        return level;
    }

    static GameObject Obstacle (GameObject game, string name, ObstacleType type, float x, float y)
    {
        GameObject go = Make (name, game, x, y);
        go.tag = "Obstacle";
        Obstacle obstacle = go.AddComponent<Obstacle> ();
        obstacle.type = type;
        obstacle.failSound = Clip ("crash");
        go.AddComponent<Collider> ();
        return go;
    }

    static void Zone (GameObject obstacle, string name, float x, int score)
    {
        // The zone's x is relative to its obstacle: Bonus under Small1 at (0, 20) ends at world
        // (3, 20), and Penalty under Medium1 at (0, 40) ends at (-3, 40).
        GameObject zone = Make (name, obstacle, x);
        zone.tag = "ObstacleScore";
        zone.AddComponent<ObstacleScore> ().score = score;
        zone.AddComponent<Collider> ();
    }
}
