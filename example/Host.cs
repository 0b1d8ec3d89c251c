// The host's part, which Unity plays: builds a scene from the game's own scripts, wired as the
// scene would wire them, runs it frame by frame and feeds it the input lines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// The object is parented before localPosition is set, because the stub's parent setter keeps
    /// the world pose and would rewrite the local one; set afterwards, x, y and z are relative to
    /// the parent, so Obj("COM", car, 0, -0.5f, 0) sits half a unit below the car.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Each component gets its own new object beside its Transform; callers reach that object
    /// through gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
    {
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    /// <summary>
    /// The extra Renderer makes the button's renderer property return a component instead of null.
    /// </summary>
    static MButton Button(string name, GameObject parent)
    {
        MButton button = Add<MButton>(name, parent);
        button.gameObject.AddComponent<Renderer>();
        return button;
    }

    /// <summary>
    /// isPrefab makes activeInHierarchy false for the object and all below it, so GameObject.Find
    /// and SendMessage skip it; Object.Instantiate does not copy the flag, so its copies are live.
    /// </summary>
    static T Prefab<T>(T component) where T : Component
    {
        component.gameObject.isPrefab = true;
        return component;
    }

    // The car model: four wheel wrappers with one child per wheel type, and its materials.
    static ModelController Car(GameObject parent)
    {
        ModelController model = Add<ModelController>("Car", parent);
        model.MainColorMaterial = new Material { name = "CarPaint" };
        model.ColorName = "_Color";
        model.SkyboxDependentMaterials = new[] { new Material { name = "CarGlass" } };
        model.GarageCubemap = new Cubemap { name = "GarageCubemap" };
        model.GameCubemap = new Cubemap { name = "GameCubemap" };
        // Each wrapper gets three children, Type0 to Type2, the same count as the wheel switch's
        // three states in Garage.
        foreach (string wrapper in new[] { "BRWrapper", "BLWrapper", "FRWrapper", "FLWrapper" })
        {
            GameObject wheels = Obj(wrapper, model.gameObject);
            for (int i = 0; i < 3; i++) Obj(wrapper + "Type" + i, wheels);
        }
        return model;
    }

    // A garage panel, hidden until its tab shows it: a switch button with a sprite per state,
    // ConfirmBtn and CancelBtn.
    static void Panel<T>(string name, string tab, string switchName, Color[] states) where T : AbstractPanelController, new()
    {
        // GameObject.Find only sees active objects, so the Panels root must already exist and be
        // active, as Garage makes it.
        T panel = Add<T>(name, GameObject.Find("Panels"));
        GameObject switchButton = Add<MButton>(switchName, panel.gameObject).gameObject;
        // MSwitchButton takes its MButton from this same object, which is why the MButton is added
        // first, and counts this object's children as its states, one SpriteRenderer per color.
        switchButton.AddComponent<MSwitchButton>();
        for (int i = 0; i < states.Length; i++) Add<SpriteRenderer>(switchName + i, switchButton).color = states[i];
        Add<MButton>("ConfirmBtn", panel.gameObject);
        Add<MButton>("CancelBtn", panel.gameObject);
        // The tab is a root-level button, so GameObject.Find still reaches it while its panel is
        // hidden.
        Add<MButton>(tab).gameObject.AddComponent<ActivateOnlyOne>().enableObject = panel.gameObject;
        // Both panels have a ConfirmBtn and a CancelBtn; Host.Find prefers the active one, so
        // after a tab shows one panel, "press ConfirmBtn" reaches that panel's button.
        panel.gameObject.SetActive(false);
    }

    static void Garage()
    {
        ModelController car = Car(null);
        Obj("Panels");
        Panel<PaintPanelController>("PaintPanel", "PaintTab", "ColorBtn", new[] { Color.gray, Color.red, Color.blue, Color.green });
        Panel<WheelPanelController>("WheelPanel", "WheelTab", "WheelBtn", new Color[3]);
        Add<MButton>("BackBtn");
        Add<GarageController>("Garage");
        GarageCameraController camera = Add<GarageCameraController>("Camera", null, 1, 1, 0);
        camera.gameObject.AddComponent<Camera>();
        camera.CenterPointT = car.transform;
    }

    static void Levels()
    {
        ChooseControlsManager dialog = Add<ChooseControlsManager>("ControlsDialog");
        dialog.accelBtn = Add<MButton>("AccelBtn", dialog.gameObject);
        dialog.slideBtn = Add<MButton>("SlideBtn", dialog.gameObject);
        dialog.rotateBtn = Add<MButton>("RotateBtn", dialog.gameObject);
    }

    static void Game()
    {
        // The player's car.
        PlayerController player = Add<PlayerController>("Player");
        GameObject car = player.gameObject;
        car.tag = "Player";
        car.AddComponent<Rigidbody>().mass = 1000;
        player.COM = Obj("COM", car, 0, -0.5f, 0).transform;
        // The names are in the order FL, FR, BL, BR: the first two steer, the last two take the
        // engine's torque, and wheels[2], WheelBL, goes to the speedometer.
        WheelCollider[] wheels = new[] { "WheelFL", "WheelFR", "WheelBL", "WheelBR" }.Select(n => Add<WheelCollider>(n, car)).ToArray();
        foreach (WheelCollider wheel in wheels) wheel.radius = 0.4f;
        player.steerWheels = wheels.Take(2).ToArray();
        player.allWheels = wheels;
        player.maxSteerAngle = 30;
        player.maxBreakTorque = 400;
        EngineController engine = player.engine = Add<EngineController>("Engine", car);
        engine.maxTorque = 1000;
        engine.maxRpm = 1000;
        engine.engineTorqueCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.5f));
        engine.gearBox = new AnimationCurve(new Keyframe(0, 3), new Keyframe(1, 2), new Keyframe(2, 1.5f), new Keyframe(3, 1));
        engine.throttleWheels = wheels.Skip(2).ToArray();
        engine.engineSource = engine.gameObject.AddComponent<AudioSource>();
        engine.smoke = Obj("Smoke", engine.gameObject);
        // The same model as in Garage, built here as a child of the player so it moves with it.
        Car(car);
        PlayerSwordController sword = Add<PlayerSwordController>("Sword", car, 0, 0, 2);
        sword.swordEdge = Obj("SwordEdge", sword.gameObject, 0, 0, 1);
        sword.bloodSpark = Prefab(Add<ParticleSystem>("BloodSpark"));

        // The UI camera: the on-screen wheel, the rotating wheel control, the slide joystick, the
        // pedals and gears, and the speedometer.
        GameObject ui = Obj("UICamera", null, 0, 100, 0);
        // 800 / 480f is float division, about 1.667; with two ints it would be 1.
        ui.AddComponent<Camera>().aspect = 800 / 480f;
        UIWheel uiWheel = player.uiWheel = Add<UIWheel>("UIWheel", ui);
        uiWheel.gameObject.AddComponent<SpriteRenderer>();
        uiWheel.wheelSpeed = 5;
        WheelJoystick wheelJoystick = uiWheel.WheelJoystick = Add<WheelJoystick>("WheelJoystick", ui);
        wheelJoystick.tapZone = new Rect(0, 0, 4, 4);
        Add<SpriteRenderer>("Base", wheelJoystick.gameObject).bounds.extents = new Vector3(1, 1, 0);
        Obj("Joystick", wheelJoystick.gameObject);
        Add<SpriteRenderer>("Wheel", wheelJoystick.gameObject).bounds.extents = new Vector3(1.5f, 1.5f, 0);
        uiWheel.movementJoystick = Add<CNJoystick>("SlideJoystick", ui);
        WheelControlAdapter controls = Add<WheelControlAdapter>("Controls", ui);
        controls.player = player;
        controls.engine = engine;
        controls.uiWheel = uiWheel;
        controls.throttleButton = Add<MButton>("ThrottleBtn", ui);
        controls.breakButton = Add<MButton>("BrakeBtn", ui);
        controls.reverseButton = Add<MButton>("ReverseBtn", ui);
        controls.GearUpButton = Add<MButton>("GearUpBtn", ui);
        controls.GearDownButton = Add<MButton>("GearDownBtn", ui);
        controls.GearBoxLabel = Add<tk2dTextMesh>("GearLabel", ui);
        VelocityMeter meter = Add<VelocityMeter>("Speedometer", ui);
        meter.meterArrow = Obj("MeterArrow", meter.gameObject);
        meter.maxAngle = 270;
        meter.ValuePerDegree = 1;
        // The speedometer is given WheelBL, one of the throttle wheels, so an input line such as
        // "rpm WheelBL 300" changes that wheel's rpm.
        meter.wheel = wheels[2];

        // The level, inactive until the game starts it: spawn points, the AI car, its route, the
        // checkpoints and the finish.
        Game game = Add<Game>("Game");
        LevelController level = Add<LevelController>("Level0");
        level.player = player;
        level.game = game;
        level.playerPosition = Obj("PlayerSpawn", level.gameObject, 0, 0, 2).transform;
        level.aiPosition = Obj("AISpawn", level.gameObject, 5, 0, 0).transform;
        level.aiRoot = Obj("AICars", level.gameObject);
        level.AIs = new[] { Add<SmartAICar2_3>("AICar", level.aiRoot) };
        level.AIs[0].tag = "Enemy";
        level.waypoints = Obj("Waypoints", level.gameObject);
        level.controlPoints = Obj("Checkpoints", level.gameObject);
        // The waypoints lie at x 5 and z 50, 100 and 150, beside the checkpoints at z 50 and 100
        // and the finish at z 150.
        for (int i = 0; i < 3; i++) Obj("Waypoint" + i, level.waypoints, 5, 0, 50 * (i + 1));
        for (int i = 0; i < 2; i++) Add<TrackSpot>("Checkpoint" + i, level.controlPoints, 0, 0, 50 * (i + 1)).level = level;
        FinishController finish = Add<FinishController>("Finish", level.gameObject, 0, 0, 150);
        finish.tag = "Finish";
        finish.level = level;
        finish.game = game;
        // The level is deactivated only after all its children are wired, and SetActive(false)
        // wakes nothing in the stub.
        level.gameObject.SetActive(false);
        Add<LooseTriggerController>("LoseZone", null, 0, -20, 0).game = game;

        // The enemy waves: the enemy prefab with its rocket, whose explosion it holds.
        EnemyRocketController rocket = Prefab(Add<EnemyRocketController>("Rocket"));
        rocket.gameObject.AddComponent<Rigidbody>();
        rocket.speed = 10;
        rocket.impactDamage = 20;
        // The explosion is a separate root prefab, outside the rocket's hierarchy, so an
        // instantiated rocket keeps pointing at this prefab rather than at a copy.
        rocket.explosion = Prefab(Add<ExplosionController>("Explosion"));
        rocket.explosion.gameObject.AddComponent<ParticleSystem>();
        EnemyController enemy = Prefab(Add<EnemyController>("Enemy"));
        enemy.tag = "Enemy";
        enemy.gameObject.AddComponent<Animator>();
        enemy.movingObject = enemy.gameObject.AddComponent<Rigidbody>();
        enemy.target = car;
        // target and rocket lie outside the enemy's hierarchy, so every enemy copy shares the
        // player and the rocket prefab, while rocketStart and mainHips are children and are
        // remapped to each copy's own.
        enemy.rocket = rocket;
        enemy.rocketStart = Obj("RocketStart", enemy.gameObject, 0, 2, 0);
        enemy.mainHips = Obj("Hips", enemy.gameObject, 0, 1, 0);
        EmenyManager waves = Add<EmenyManager>("Enemies");
        waves.enemies = new[] { enemy };
        waves.spawnPlains = new[] { Obj("SpawnPlane", null, 0, 0, 30) };
        waves.spawnPlains[0].transform.localScale = new Vector3(2, 1, 2);
        waves.game = game;
        waves.enemyDensity = 1;

        // The finish popup, shown when the race ends.
        MFinish popup = game.finishPopup = Add<MFinish>("FinishPopup");
        popup.label = Add<tk2dTextMesh>("Label", popup.gameObject);
        popup.back = Add<MSprite>("Back", popup.gameObject).gameObject;
        popup.back.AddComponent<SpriteRenderer>();
        popup.menuBtn = Button("MenuBtn", popup.gameObject);
        popup.resumeBtn = Button("ResumeBtn", popup.gameObject);
        popup.replayBtn = Button("ReplayBtn", popup.gameObject);
        popup.stars = new GameObject[3];
        popup.starsFill = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            popup.stars[i] = Obj("Star" + i, popup.gameObject);
            // The ParticleSystem goes on the same object as CFX_MyScript, whose play reads its own
            // particleSystem.
            Add<CFX_MyScript>("StarEffect" + i, popup.stars[i]).gameObject.AddComponent<ParticleSystem>();
            popup.starsFill[i] = Obj("StarFill" + i, popup.gameObject);
            popup.starsFill[i].SetActive(false);
        }
        // Game.Start indexes levels with MApplication.instance.currentLevel, so with one level
        // that index must be 0, the field's starting value.
        game.levels = new[] { level };
        game.player = player;
        popup.gameObject.SetActive(false);
    }

    // Unloads the scene and builds the named one, which then runs its first frame; false when
    // the scene is not one of the three.
    public static bool Load(string scene)
    {
        Engine.Clear();
        Application.loadedLevelName = scene;
        switch (scene)
        {
            case "Garage": Garage(); break;
            case "Levels": Levels(); break;
            case "Game": Game(); break;
            default:
                Console.WriteLine("Scene " + scene + " is not in this program; ending.");
                return false;
        }
        Console.WriteLine("Loaded scene " + scene);
        // The new scene gets one frame at once; a scene requested during it is picked up by
        // LoadAsked, which calls Load again, so a chain of loads runs to its end before Load
        // returns.
        Engine.Step();
        return LoadAsked();
    }

    static bool LoadAsked()
    {
        // The request is read and cleared before loading, so the next scene does not load itself
        // again; no request gives true.
        string scene = Application.levelToLoad;
        Application.levelToLoad = null;
        return scene == null || Load(scene);
    }

    // The active object of that name, or else an inactive one.
    public static GameObject Find(string name)
    {
        // Unlike GameObject.Find, this also returns inactive and prefab objects; OrderBy is
        // stable, so among equals the first in Engine.objects wins, and no match throws, which
        // Command prints.
        return Engine.objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault() ?? throw new ArgumentException("no object is named " + name);
    }

    static Collider ColliderOf(GameObject o)
    {
        // A plain Collider is added when the object has none, and it stays on the object, so
        // trigger messages always carry a collider.
        return o.GetComponent<Collider>() ?? o.AddComponent<Collider>();
    }

    // Runs one input line; false when the game loaded a scene that is not in this program.
    public static bool Command(string line)
    {
        // Empty entries are dropped, so a blank or all-space line gives no words and falls to the
        // empty case.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.Length == 0 ? "" : w[0])
            {
                case "frames":
                    for (int i = 0; i < int.Parse(w[1]); i++)
                    {
                        Engine.Step();
                        // The load check runs after every frame, so with "frames 10" a scene
                        // switch requested on frame 3 leaves 7 frames for the new scene; a failed
                        // load stops at once.
                        if (!LoadAsked()) return false;
                    }
                    break;
                // SendMessage does nothing on an inactive object, so pressing a hidden button is
                // silently ignored.
                case "press": Find(w[1]).SendMessage("OnMouseDown"); break;
                case "release":
                    GameObject button = Find(w[1]);
                    // This order matches MButton: OnMouseUpAsButton clears pressed, so the
                    // OnMouseUp after it fires no onCancel.
                    button.SendMessage("OnMouseUpAsButton");
                    button.SendMessage("OnMouseUp");
                    break;
                // Only OnMouseUp is sent, so a pressed button is still pressed when it arrives and
                // fires onCancel.
                case "cancel": Find(w[1]).SendMessage("OnMouseUp"); break;
                // Each inner Command runs its own load check, and a failed load after the press
                // skips the release.
                case "tap": return Command("press " + w[1]) && Command("release " + w[1]);
                case "touch":
                    int finger = int.Parse(w[1]);
                    // This line replaces any earlier touch of the same finger; the phase must be a
                    // TouchPhase name such as Began.
                    Input.touches.RemoveAll(t => t.fingerId == finger);
                    Input.touches.Add(new Touch { fingerId = finger, phase = Enum.Parse<TouchPhase>(w[2]), position = new Vector2(float.Parse(w[3]), float.Parse(w[4])) });
                    break;
                case "tilt": Input.acceleration = new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
                case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1])); break;
                case "enter":
                case "stay":
                    string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerStay";
                    GameObject a = Find(w[1]), b = Find(w[2]);
                    // Each side gets the message with the other's collider, a first: "enter Player
                    // Finish" sends Player the Finish collider and Finish the Player's.
                    a.SendMessage(message, ColliderOf(b));
                    b.SendMessage(message, ColliderOf(a));
                    break;
                case "rpm": Find(w[1]).GetComponent<WheelCollider>().rpm = float.Parse(w[2]); break;
                case "event": Find(w[1]).SendMessage(w[2]); break;
                case "show": Show(Find(w[1])); break;
                case "": break;
                default: Console.WriteLine("Unknown input: " + line); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Cannot run '" + line + "': " + e.Message);
        }
        return LoadAsked();
    }

    // Prints whether the object is active and each component's public values.
    static void Show(GameObject o)
    {
        Console.WriteLine(o.name + (o.activeInHierarchy ? " (active)" : " (inactive)") + ", tag " + o.tag);
        foreach (Component c in o.GetComponents<Component>())
        {
            Type type = c.GetType();
            // GetFields lists public fields, inherited ones included, while DeclaredOnly keeps
            // only the properties the component's own type declares, leaving out gameObject,
            // transform and the like.
            IEnumerable<string> values = type.GetFields().Select(f => f.Name + "=" + Value(f.GetValue(c)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + "=" + Value(p.GetValue(c))))
                .Concat(type.GetMethods().Where(m => m.Name.StartsWith("get") && m.GetParameters().Length == 0 && !m.IsSpecialName)
                    .Select(m => m.Name + "()=" + Value(m.Invoke(c, null))));
            Console.WriteLine("  " + type.Name + ": " + string.Join(", ", values));
        }
    }

    static string Value(object value)
    {
        // A destroyed object tests false and prints null, like a missing one.
        if (value is UnityEngine.Object o) return o ? o.name : "null";
        // Strings are IEnumerable but print whole rather than as characters; other collections
        // print element by element, nested ones recursively.
        if (value is System.Collections.IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Value)) + "]";
        return value == null ? "null" : value.ToString();
    }
}

public static class Program
{
    // dotnet run --project example -- SCENE, then input lines on standard input.
    public static void Main(string[] args)
    {
        // Garage is the default scene; an unknown scene ends the program before any input is read.
        if (!Host.Load(args.Length > 0 ? args[0] : "Garage")) return;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Command(line)) return;
        }
    }
}
