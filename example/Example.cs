// The start: it does the engine's part. It builds the game's four scenes in code, as the engine's
// scene files would hold them (art is plain objects), runs the frame loop on the engine's stand-in
// and plays them from commands typed one a line; after each it prints what the player sees and hears.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Marks an object that the screen line shows.</summary>
public class Shown : MonoBehaviour
{
}

public static class Example
{
    // What each button of the running scene calls, as the scene file wires it.
    static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    /// <summary>
    /// The first argument names the scene to start in, MainMenu when there is none; reading stops
    /// at the end of input or once Application.Quit has set Host.quit.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "MainMenu");
        Console.WriteLine(Screen());
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>Registers the scenes in build order, loads one and plays its first frame.</summary>
    public static void Start(string scene)
    {
        // Endless and Fiting share Bike, so both scenes build the same objects; the array order
        // sets build indices 0 to 3, which Host.Load uses when a level is given as a number.
        foreach (var (name, build) in new (string, Action)[] { ("MainMenu", MainMenu), ("Game", Game), ("Endless", Bike), ("Fiting", Bike) })
            Host.AddScene(name, () => { buttons.Clear(); build(); });
        Host.Load(scene);
        // This first frame runs Start on every running script and then one Update, before the
        // screen is printed for the first time.
        Host.Frame(1 / 60f);
    }

    public static void Run(string command)
    {
        // Words are split on spaces with repeated spaces dropped; a blank line has no first word,
        // matches no case and runs no frame, though it still goes through the load check below.
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The first object is noted so a scene change made during the command can be seen:
        // Host.Load removes the old objects and builds new ones, so the first object differs
        // afterwards.
        GameObject first = Host.objects.FirstOrDefault();
        switch (w.FirstOrDefault())
        {
            case "wait":
                // Seconds become 60 Hz frames, rounded: wait 0.5 gives 30 frames, wait 0.01 gives
                // 1 because 0.6 rounds to 1, and wait 0 gives none.
                for (int i = (int)Math.Round(float.Parse(w[1]) * 60); i > 0; i--) Host.Frame(1 / 60f);
                break;
            case "key":
                // A key takes two frames: Press puts it in Input.down for the first, and Frame
                // moves it to Input.up at its end, so scripts see GetKeyDown and then GetKeyUp.
                Host.Press(Enum.Parse<KeyCode>(w[1]));
                Host.Frame(1 / 60f);
                Host.Frame(1 / 60f);
                break;
            case "click":
                // A name with no button in the running scene is ignored, but a frame still runs.
                if (buttons.TryGetValue(w[1], out Action click)) click();
                Host.Frame(1 / 60f);
                break;
            case "drag":
                // Input.GetAxis("Mouse X") reports this dx during the one frame that follows, and
                // Frame clears it at its end.
                Host.Drag(float.Parse(w[1]));
                Host.Frame(1 / 60f);
                break;
            case "pref":
                // Only stores the value and runs no frame, so scripts see it the next time they
                // read it.
                PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
                break;
            case "move":
                // First throws when no object of the running scene has that name; a prefab is not
                // on the list, so it cannot be moved.
                Host.objects.First(o => o.name == w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
                Host.Frame(1 / 60f);
                break;
        }
        // A level loaded at the end of the last frame shows once its scripts have started.
        if (Host.objects.FirstOrDefault() != first) Host.Frame(1 / 60f);
        // Application.OpenURL only records the address in Host.url, so it is printed here once and
        // cleared so the next command does not print it again.
        if (Host.url != null)
        {
            Console.WriteLine("open " + Host.url);
            Host.url = null;
        }
    }

    /// <summary>The scene's name, then the shown objects that are on: a text as name=text, an image as name=fill.</summary>
    public static string Screen()
    {
        var parts = new List<string> { Application.loadedLevelName };
        // Only objects marked Shown and active together with all their parents count, in the order
        // of Host.objects.
        foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy && o.GetComponent<Shown>() != null))
        {
            AudioSource sound = o.GetComponent<AudioSource>();
            Animator anim = o.GetComponent<Animator>();
            // A sound counts only while it can be heard, meaning playing, not muted and with a
            // volume other than zero; an object whose Animator is disabled is left out as well.
            if (sound != null && (!sound.isPlaying || sound.mute || sound.volume == 0) || anim != null && !anim.enabled) continue;
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            // An image's fill uses up to three decimals, so 0.75 prints Health=0.75 and 1 prints
            // Health=1; an object with neither Text nor Image prints only its name.
            parts.Add(text != null ? o.name + "=" + text.text : image != null ? $"{o.name}={image.fillAmount:0.###}" : o.name);
        }
        GameObject showroom = Host.objects.FirstOrDefault(o => o.name == "Showroom");
        if (showroom != null)
        {
            // The heading about Y in degrees, 0 when facing +Z and within -180 to 180: forward
            // turned to (1, 0, 0) gives atan2(1, 0) = 90, so turn=90.
            Vector3 f = showroom.transform.rotation * Vector3.forward;
            parts.Add($"turn={Math.Atan2(f.x, f.z) * 180 / Math.PI:0}");
        }
        return string.Join(" | ", parts);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set before the local position, so x, y and z are offsets from the parent,
        // or world coordinates when there is none.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static GameObject Show(GameObject go)
    {
        go.AddComponent<Shown>();
        return go;
    }

    static Text Label(string name, GameObject parent = null, string text = "")
    {
        Text label = Show(Make(name, parent)).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Collider Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        Collider box = go.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static AudioSource Sound(string name, bool playOnAwake = false, bool loop = false, bool active = true)
    {
        // Sound objects are top-level and marked Shown, so Screen lists them while they can be
        // heard.
        AudioSource sound = Show(Make(name, active: active)).AddComponent<AudioSource>();
        // A source with playOnAwake starts when it is enabled, and loop keeps it playing; a sound
        // built inactive starts only once a script activates its object.
        sound.playOnAwake = playOnAwake;
        sound.loop = loop;
        return sound;
    }

    static GameObject Tagged(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    // A [SerializeField] private field, which the scene file sets.
    static void Set(object target, string field, object value)
    {
        // GetField looks only at the target's own type, so a private field declared in a base
        // class is not found, and a missing field gives null, which makes SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void MainMenu()
    {
        // Of the three panels only MainPanel starts on; the Play button and BackButtonHandler move
        // between them.
        GameObject main = Show(Make("MainPanel")), garage = Show(Make("Garage", active: false)), levels = Show(Make("Levels", active: false));
        GameObject backButton = Show(Make("BackButton", active: false));
        var back = Make("Menus").AddComponent<BackButtonHandler>();
        back.backButton = backButton;
        // Back from Garage reopens MainPanel, and back from Levels reopens Garage.
        back.MenusCombinations = new[]
        {
            new ActivateAndDeactivateMenu { DeactivateMenu = garage, ActivateMenu = main, isDisable = true },
            new ActivateAndDeactivateMenu { DeactivateMenu = levels, ActivateMenu = garage },
        };
        back.gameObject.AddComponent<GUIManager>().bikes = new[] { Show(Make("Bike1")), Show(Make("Bike2")), Show(Make("Bike3")) };
        // Screen prints the Showroom's heading as turn=, so its turning shows on the screen line.
        Make("Showroom").AddComponent<ObjectRotate>().speed = 30;
        // Play moves forward one panel per click: main to garage, also showing the back button,
        // then garage to levels; on the levels panel it does nothing.
        buttons["Play"] = () =>
        {
            if (main.activeSelf)
            {
                main.SetActive(false);
                garage.SetActive(true);
                backButton.SetActive(true);
            }
            else if (garage.activeSelf)
            {
                garage.SetActive(false);
                levels.SetActive(true);
            }
        };
        buttons["Back"] = back.Action;
    }

    static void Game()
    {
        // The bullet gets a trigger box so its hits raise OnTriggerEnter, and it is kept out of
        // the scene as the prefab that playerCarControl copies for each shot.
        GameObject bullet = Tagged(Make("Bullet"), "Bullets");
        Box(bullet, 0.2f, 0.2f, 0.2f, true);
        bullet.AddComponent<BulletController>();
        Host.Prefab(bullet);
        GameObject blood = Host.Prefab(Make("Blood")), dead = Host.Prefab(Make("DeadZombie"));
        GameObject traffic = Tagged(Make("TrafficCar"), "Damagecars");
        Box(traffic, 2, 2, 4);

        var game = Make("GameController").AddComponent<GameController>();
        game.playerCars = new[] { PlayerCar(0, bullet), PlayerCar(1, bullet), PlayerCar(2, bullet) };
        game.Zombies = new[] { Zombie("Zombie", blood, dead) };
        game.NormalZombie = new[] { Zombie("MiddleZombie", blood, dead) };
        game.car = new[] { Host.Prefab(traffic) };
        game.explosionPrefab = Host.Prefab(Make("Explosion"));

        var ui = Make("UI").AddComponent<Ace_IngameUiControl>();
        // Hud is both the panel and the labels' parent, so hiding it hides them all, since Screen
        // checks activeInHierarchy.
        GameObject hud = ui.HudMenu = Show(Make("Hud"));
        ui.ResumeMenuParent = Show(Make("PauseMenu", active: false));
        ui.GameEndMenuParent = Show(Make("GameEndMenu", active: false));
        ui.distanceCountText = Label("Distance", hud);
        ui.bestDistancecount = Label("Best", hud);
        ui.ZombiekillsText = Label("Kills", hud);
        ui.cashCountText = Label("Cash", hud);
        ui.nitrousCount_ForButtonMode = Label("Nitro", hud);
        // This Text has no Shown mark, so Screen never prints the pedal's nitro count.
        ui.nitrousCount_ForAccelarationMode = Make("NitroPedal", hud).AddComponent<Text>();
        ui.playerhealthimage = Show(Make("Health", hud)).AddComponent<Image>();

        var sounds = Make("SoundController").AddComponent<SoundController>();
        // Music and Booster loop from load; Booster starts at volume 0, so Screen leaves it out
        // until its volume is raised.
        sounds.bgSound = Sound("Music", true, true);
        sounds.Booster = Sound("Booster", true, true);
        sounds.Booster.volume = 0;
        sounds.clickSound = Sound("Click");
        // playSoundFromName matches these object names exactly, so they must stay spelled as they
        // are.
        sounds.namedSounds = new[] { Sound("ZomieHit"), Sound("ZomieRoar"), Sound("ZomieRoar2") };

        buttons["Start"] = () =>
        {
            game.onGameStart();
            hud.SetActive(true);
        };
        // "BottomRight " keeps its trailing space when passed to OnButtonClick, while its table
        // key is trimmed, so click BottomRight reaches it; foreach makes a new name each pass, so
        // each lambda keeps its own.
        foreach (string name in new[] { "Pause", "Resume", "N20", "Topleft", "TopRight", "BottomLeft", "BottomRight ", "PlayAgain", "Home", "FbLike", "TestEndScreen" })
            buttons[name.Trim()] = () => ui.OnButtonClick(name);
    }

    // The car and what rides on it; sizes and speeds let side zombies reach their slots.
    static GameObject PlayerCar(int index, GameObject bullet)
    {
        GameObject car = Tagged(Make("PlayerCar" + index), "Player");
        Box(car, 2, 2, 4);
        var control = car.AddComponent<playerCarControl>();
        // PlayerCar i gets speed 10 + i, so the three cars run at 10, 11 and 12.
        control.speed = 10 + index;
        control.parent = Make("Body", car);
        control.bullet = bullet;
        // Guns sit at x -1 for left and 1 for right, z 1 for front and -1 for back, matching
        // playerCarControl's order: 0 front left, 1 back left, 2 front right, 3 back right.
        control.gunPositions = new[] { Make("Gun1", car, -1, 1, 1).transform, Make("Gun2", car, -1, 1, -1).transform, Make("Gun3", car, 1, 1, 1).transform, Make("Gun4", car, 1, 1, -1).transform };
        control.carAnim = car.AddComponent<Animator>();
        car.AddComponent<ZombiestargetLeft>();
        car.AddComponent<ZombiestargetRight>();
        // Two slots on each side, front at z 1 and back at z -1, placed 1.2 from the centre, just
        // outside the car's 2-wide box whose sides lie at ±1.
        foreach (float z in new[] { 1f, -1f })
        {
            Box(Tagged(Make("SlotLeft", car, -1.2f, 1, z), "ZombiePositionLeft"), 0.5f, 0.5f, 0.5f);
            Box(Tagged(Make("SlotRight", car, 1.2f, 1, z), "ZombiePositionRight"), 0.5f, 0.5f, 0.5f);
        }
        // The car's box ends at z 2, and this trigger spans z 2 to 3, so it meets what lies ahead
        // before the car's own box does.
        Box(Make("carTrigger", car, 0, 0, 2.5f), 1.6f, 1, 1, true);
        var flash = car.AddComponent<carMuzzleFlash>();
        flash.frontLeftFlash = Show(Make("FlashFrontLeft", car, active: false));
        flash.backLeftFlash = Show(Make("FlashBackLeft", car, active: false));
        flash.frontRightFlash = Show(Make("FlashFrontRight", car, active: false));
        flash.backRightFlash = Show(Make("FlashBackRight", car, active: false));
        car.AddComponent<carParticleController>().nitrousEffect = Show(Make("NitroEffect", car, active: false));
        // The camera sits 3 up and 6 behind and is tagged MainCamera, so Camera.main finds it, and
        // colliders that pass behind it get OnBecameInvisible.
        GameObject cam = Tagged(Make("Camera", car, 0, 3, -6), "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFieldOfViewChange>().SpeedtoChange = 2;
        cam.AddComponent<CameraShake>();
        cam.AddComponent<UnityStandardAssets.ImageEffects.Antialiasing>();
        cam.AddComponent<AntiAliasDisable>();
        // Host.Prefab also removes the children from the scene, so the camera, slots and guns
        // appear only in copies of the car.
        return Host.Prefab(car);
    }

    static GameObject Zombie(string name, GameObject blood, GameObject dead)
    {
        GameObject zombie = Make(name);
        Box(zombie, 0.6f, 1.6f, 0.6f);
        zombie.AddComponent<Rigidbody>();
        var control = zombie.AddComponent<SmartZombieController>();
        control.speed = 20;
        control.moveSpeed = 0.2f;
        control.ZombieAnim = zombie.AddComponent<Animator>();
        control.bloodEffect = blood;
        control.DeadZombie = dead;
        GameObject bar = Make("HealthBar", zombie, 0, 1, 0);
        // Both private fields point at one HealthBar, 1 above the zombie's centre, and are set
        // through reflection as the scene file would set them.
        Set(control, "health", bar);
        Set(control, "healthimage", bar.AddComponent<Image>());
        return Host.Prefab(zombie);
    }

    // The bike, for Endless and Fiting alike.
    static void Bike()
    {
        GameObject bike = Make("Bike");
        Box(bike, 1, 1, 2);
        var start = bike.AddComponent<Starting_Poistion>();
        start.Strting_Position = Make("StartPosition");
        start.timer = 30;
        start.Time_Show = Label("Timer");
        start.MissionFail = Show(Make("MissionFail", active: false));
        // Checkpoint and Amazing play once and Ticking loops when their objects are switched on;
        // all three start inactive, so none of them is heard at load.
        start.Check_Point_Audio_Source = Sound("CheckpointSound", true, active: false).gameObject;
        start.Tna_Tan_Sound = Sound("Ticking", true, true, false).gameObject;
        start.Amazing_sound = Sound("Amazing", true, active: false).gameObject;
        start.cubes_checkpoint = Make("Checkpoints");
        // The checkpoints are trigger boxes 6 wide and 4 high at z 100 and 200 under
        // cubes_checkpoint; LastCube at z 300 gets no collider.
        foreach (float z in new[] { 100f, 200f })
            Box(Make("Checkpoint_Cubes", start.cubes_checkpoint, 0, 0, z), 6, 4, 1, true);
        start.LastCube = Make("LastCube", null, 0, 0, 300);

        GameObject rider = Make("Rider", bike, 0, 1, 0);
        rider.AddComponent<Animator>().SetFloat("LHandWeight", 0.8f);
        rider.AddComponent<IKScript>().LHandPos1 = Make("Handlebar", bike, -0.3f, 1, 0.6f).transform;

        GameObject stages = Show(Make("GameOverSound"));
        var death = stages.AddComponent<play_clipofdeath>();
        // The disabled AudioSource makes Screen, which needs a playing source, leave GameOverSound
        // out until that source is enabled and played.
        stages.AddComponent<AudioSource>().enabled = false;
        death.power_health = Label("Power");
        death.ready_Go = new[] { Show(Make("Ready", active: false)), Show(Make("Go", active: false)) };
        death.texts = Enumerable.Range(1, 4).Select(i => Show(Make("Stage" + i, active: false))).ToArray();
        death.Particles = Enumerable.Range(1, 3).Select(i => Show(Make("Particles" + i, active: false))).ToArray();

        GameObject enemy = Show(Tagged(Make("EnemyBiker"), "bike_Enemy"));
        enemy.AddComponent<Animator>();
        enemy.AddComponent<move_to_player>();
        var spawn = Make("EnemySpawn").AddComponent<Right_Enemy_Spawn>();
        // The enemy biker becomes a prefab here, so only copies made from it reach the running
        // scene.
        spawn.Bikers = Host.Prefab(enemy);
        spawn.spawn_points = Make("SpawnPoint", null, 3, 0, 10);
        // A top-level label reading -10 whose Animator is disabled, so Screen skips it for as long
        // as that Animator stays off.
        GameObject damage = Tagged(Label("DamageText", null, "-10").gameObject, "text");
        damage.AddComponent<Animator>().enabled = false;

        var gui = Make("GUI").AddComponent<GUIcontroller>();
        gui.PausePanle = Show(Make("PausePanel"));
        // Pause and Resume share names with Game's buttons; the two never clash, because each
        // scene's build starts from an empty table.
        buttons["Pause"] = gui.PauseBtn;
        buttons["Resume"] = gui.Resume;
        buttons["MainMenu"] = gui.MainMenu;
        buttons["Retry"] = gui.Retry;
        buttons["Endless"] = gui.EndlessRestart;
        buttons["Obstacles"] = gui.ObstaclesRestart;
    }
}
