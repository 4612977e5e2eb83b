// The engine's part for the game's scripts: it builds each scene when the scene manager loads it,
// registers the prefabs that Resources.Load asks for, runs frames of 1/60 s, and takes typed taps,
// trigger contacts and the device's network setting. Art is left blank.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Static driver of the game: Start resets the statics and queues the first scene, Do runs one
/// command, and Report prints the state. The fields below carry the sheet address, the fireworks
/// prefab and the launch snapshot between those calls.
/// </summary>
public static class Host
{
    /// <summary>
    /// Sheet address passed to Start. When it is null, BuildMenu leaves the ads script's own
    /// base_urlget alone, since it only writes the address when one is set.
    /// </summary>
    static string sheet;
    /// <summary>
    /// The registered Effects/Fireworks prefab, handed as it is to each PlayArea's winFireworks.
    /// </summary>
    static GameObject fireworks;
    /// <summary>
    /// Taken only on the first Start, so every later Start restores the values seen before any game
    /// code ran.
    /// </summary>
    static List<(FieldInfo, object)> initial;

    /// <summary>
    /// Starts the program, as a launch on the device does, and loads "Loading_Start".
    /// A given sheet address replaces the marketing sheet's (base_urlget).
    /// </summary>
    public static string Start(string sheetUrl = null)
    {
        // Every static of the game and the engine goes back to its value at launch, a collection
        // or service object made anew; only what PlayerPrefs saved stays, as on the device.
        initial ??= new[] { typeof(Splash), typeof(GameObject) }.SelectMany(t => t.Assembly.GetTypes())
            .Where(t => !t.Name.StartsWith("<") && !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly && f.DeclaringType != typeof(PlayerPrefs)).Select(f => (f, f.GetValue(null))).ToList();
        // Value types, strings and nulls come back as captured. Any other object is replaced by a
        // fresh instance of its type, so a static List that held items comes back empty and the
        // captured object is never handed out. Consts, readonly fields, compiler-made types and
        // open generics are skipped above, and PlayerPrefs is left out so its saved ints stay.
        foreach (var (field, value) in initial)
            field.SetValue(null, value == null || value is string || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType(), true));
        sheet = sheetUrl;
        // Subscribed before the load so the first scene is built too; Build then runs on every
        // later load.
        SceneManager.sceneLoaded += Build;
        // Registered before the first scene, so Resources.Load finds them from its first Awake on.
        RegisterPrefabs();
        // LoadScene only records the name as pending, so one frame is run before the state is
        // reported.
        SceneManager.LoadScene("Loading_Start");
        PlayerLoop.Frame(1 / 60f);
        return Report();
    }

    /// <summary>Runs one typed command and returns what the screen then shows.</summary>
    public static string Do(string command)
    {
        // Empty entries are dropped, so extra spaces between words do no harm.
        var w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // An empty line gives null here and so gets the help text.
            switch (w.FirstOrDefault())
            {
                case "wait":
                    // Seconds become whole frames of 1/60 s, rounded: "wait 1.5" runs 90 frames
                    // and "wait 0.005" runs none. The invariant culture makes the decimal point a
                    // dot on any machine.
                    for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60); i > 0; i--) PlayerLoop.Frame(1 / 60f);
                    break;
                case "click":
                    // N is 0 when it is left out.
                    Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 0);
                    break;
                case "enter":
                    Enter(w[1], w.ElementAtOrDefault(2));
                    break;
                case "net":
                    // Any word other than "off" makes the network reachable.
                    Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                default:
                    // A known word with its argument missing throws instead, and that comes back
                    // as an Error line.
                    return "commands: wait SECONDS | click Component.Method [N] | enter TAG [CHUNK] | net on|off";
            }
        }
        catch (Exception e)
        {
            // Click calls the game through reflection, which wraps the game's exception; the inner
            // exception carries the game's own message.
            return "Error: " + (e.InnerException ?? e).Message;
        }
        // The state is reported only after a command that completed.
        return Report();
    }

    /// <summary>
    /// Each section appears only when its source exists: scene, texts, played animations, menu car,
    /// play-area car and chunks, playing sounds, then saved prefs.
    /// </summary>
    public static string Report()
    {
        var s = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
        foreach (var t in Object.FindObjectsOfType<Text>()) s.Append($"text {t.name}: {t.text}\n");
        // An Animation counts as played once its clip is set; one never played has a null clip.
        foreach (var a in Object.FindObjectsOfType<Animation>().Where(a => a.clip != null)) s.Append($"played {a.name}: {a.clip}\n");
        if (Splash.instance)
        {
            // Null when no car is active, which leaves the name blank.
            var shown = Splash.instance.Cars.FirstOrDefault(c => c.activeSelf);
            s.Append($"car: {shown?.name}{(Splash.instance.carLock.activeSelf ? " locked" : "")}\n");
        }
        if (PlayArea.instance)
        {
            var car = PlayArea.instance.Car;
            if (car) s.Append($"car: {car.name} at {car.transform.position} yaw {car.transform.eulerAngles.y:0.##}\n");
            foreach (var chunk in PlayArea.instance.EndlessMaps) s.Append($"chunk {chunk.name}: {chunk.transform.position}\n");
        }
        if (BGSound.Instance)
        {
            // Sounds are listed under BGSound's field names, so the six sources made in BuildMenu
            // report as BackGroundSound, BTSound and so on.
            var sounds = typeof(BGSound).GetFields().Where(f => f.GetValue(BGSound.Instance) is AudioSource { isPlaying: true }).Select(f => f.Name).ToList();
            if (sounds.Count > 0) s.Append("sounds: " + string.Join(" ", sounds) + "\n");
        }
        // PlayerPrefs keeps a sorted dictionary, so the prefs print in key order.
        return s.Append("prefs: " + string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value))).ToString();
    }

    // A tap on the button that calls Component.Method; N picks the SelectLevel button with that
    // LevelNo, or is the int that the button passes.
    static void Click(string target, int n)
    {
        // name[0] is a type in the game's assembly and name[1] a public method on it. An unknown
        // type leaves type null, so the next line throws and Do reports the error.
        var name = target.Split('.');
        var type = typeof(Splash).Assembly.GetType(name[0]);
        var method = type.GetMethod(name[1]);
        // Picks the first live behaviour of that type; a SelectLevel must also match LevelNo. For
        // "click Splash.ModeClick 1" it finds the menu and calls ModeClick(1), which loads
        // Loading.
        var button = Object.FindObjectsOfType<MonoBehaviour>().Where(type.IsInstanceOfType)
            .First(b => !(b is SelectLevel level) || level.LevelNo == n);
        // A method without parameters gets no arguments; any other method gets N as its single
        // argument.
        method.Invoke(button, method.GetParameters().Length == 0 ? null : new object[] { n });
    }

    // The car drives into an active trigger with that tag; CHUNK names the endless chunk.
    static void Enter(string tag, string chunk)
    {
        // When no trigger matches, First throws and Do returns an Error line.
        var trigger = GameObject.FindGameObjectsWithTag(tag).First(g => chunk == null || g.transform.parent.name == chunk);
        // Sent as a message carrying the trigger's Collider, the way a physics contact would call
        // it on the car.
        PlayArea.instance.Car.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
    }

    /// <summary>
    /// Parent first, local position after: the parent setter keeps the world pose, so a position
    /// set before parenting would end up as a world position rather than an offset from the parent.
    /// </summary>
    static GameObject Part(string name, GameObject parent = null, string tag = "Untagged", Vector3 at = default)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent) g.transform.parent = parent.transform;
        g.transform.localPosition = at;
        return g;
    }

    static GameObject Trigger(string tag, GameObject parent, Vector3 at, float yaw = 0)
    {
        // Named after its tag. The plain Collider is what Enter hands to OnTriggerEnter.
        var g = Part(tag, parent, tag, at);
        g.transform.localEulerAngles = new Vector3(0, yaw, 0);
        g.AddComponent<Collider>();
        return g;
    }

    /// <summary>
    /// Each call makes its own object, so components added this way never share a GameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Part(name, parent).AddComponent<T>();

    /// <summary>
    /// Runs for each loaded scene before its objects wake, so the references wired here are in
    /// place for Awake and Start.
    /// </summary>
    static void Build(Scene scene)
    {
        // Every scene gets a Fade; an unknown scene name gets nothing else.
        Add<Fading>("Fade");
        switch (scene.name)
        {
            case "Loading_Start":
                Add<Loading_Start>("Loading_Start").loadingText = Add<Text>("LoadingText");
                break;
            case "Loading":
                Add<Loading>("Loading").loadingText = Add<Text>("LoadingText");
                break;
            case "Splash":
                BuildMenu();
                break;
            case "Playarea":
                BuildPlayArea();
                break;
        }
    }

    static void BuildMenu()
    {
        // Kept across scenes; a reload brings copies that destroy themselves.
        var sound = Part("forSound");
        // Six AudioSources share one object, each stored in its own BGSound field.
        var bg = sound.AddComponent<BGSound>();
        sound.AddComponent<AudioListener>();
        bg.BackGroundSound = sound.AddComponent<AudioSource>();
        bg.BTSound = sound.AddComponent<AudioSource>();
        bg.Playarea = sound.AddComponent<AudioSource>();
        bg.CheckPoint = sound.AddComponent<AudioSource>();
        bg.StarSound = sound.AddComponent<AudioSource>();
        bg.Victory = sound.AddComponent<AudioSource>();
        var ads = Add<GoogleMobileAdsDemoScript>("AdsManager");
        var canvas = Part("Canvas", ads.gameObject);
        canvas.AddComponent<Canvas>();
        ads.TryAgain = Add<Animation>("TryAgain", canvas);
        if (sheet != null) ads.base_urlget = sheet;

        var menu = Add<Splash>("Menu");
        menu.posterImage = Add<RawImage>("Poster");
        menu.bg = menu.posterImage.gameObject.AddComponent<Animation>();
        menu.FreeCash = Add<Animation>("FreeCash");
        menu.Congrats = Add<Animation>("Congrats");
        menu.EarnText = Add<Text>("EarnText");
        menu.coinsText = Add<Text>("Coins");
        // Three cars, Car_0 to Car_2, matching the three car prefabs. Splash steps through them
        // modulo 3, so from Car_2 NextCarClick shows Car_0.
        menu.Cars = Enumerable.Range(0, 3).Select(i => Part("Car_" + i)).ToArray();
        menu.carLock = Part("Lock");
        // Levels 1 to 45; Click's N picks among them by LevelNo.
        for (int n = 1; n <= 45; n++) Add<SelectLevel>("Level " + n).LevelNo = n;

        var ui = Add<RectTransform>("UI");
        // Sized to the 1280 by 720 screen.
        ui.sizeDelta = new Vector2(Screen.width, Screen.height);
        var play = Add<BTScale>("Play", ui.gameObject);
        play.gameObject.AddComponent<RectTransform>();
        play.parentsize = ui;
        play.realwidth = 200;
        play.realheight = 80;
        Add<MoveCamera>("Main Camera").Center = new Vector3(0, 0, 10);
    }

    static void BuildPlayArea()
    {
        var p = Add<PlayArea>("PlayArea");
        p.Pause = Add<Animation>("Pause");
        p.Crashed = Add<Animation>("Crashed");
        p.Congratulations = Add<Animation>("Congratulations");
        p.TimeOver = Add<Animation>("TimeOver");
        p.NoInternet = Add<Animation>("NoInternet");
        p.Congrats = Add<Animation>("Congrats");
        p.SavePoint = Add<Animation>("SavePoint");
        p.FullVideo = Add<Animation>("FullVideo");
        p.congratsText = Add<Animation>("congratsText");
        p.AllCanvas = new[] { Add<Canvas>("Intro Canvas"), Add<Canvas>("Controls Canvas") };
        p.Stars = new[] { Add<Animation>("Star 1"), Add<Animation>("Star 2"), Add<Animation>("Star 3") };
        p.Timer = Add<Text>("Timer");
        p.EarnCash = Add<Text>("EarnCash");
        p.cashText = Add<Text>("Cash");
        p.Level_No = Add<Text>("Level_No");
        p.distanceText = Add<Text>("Distance");
        p.Resume = Add<Button>("Resume");
        p.Refuel = Add<Button>("Refuel");
        p.Level_Object = Part("Level");
        p.cashObject = Part("CashObject");
        p.distanceObject = Part("DistanceObject");
        // One entry per level index. Entry i starts at x = i, height 0.6, z = -10, yawed i
        // degrees, and rewards 300 + 60i, so entry 0 gives 300 and entry 44 gives 2940.
        p.CarPositions = Enumerable.Range(0, 45).Select(i => new Vector3(i, 0.6f, -10)).ToArray();
        p.CarRotations = Enumerable.Range(0, 45).Select(i => new Vector3(0, i, 0)).ToArray();
        p.RewardPoints = Enumerable.Range(0, 45).Select(i => 300 + 60 * i).ToArray();
        // SavePoints_1 to SavePoints_45 start inactive. Each holds two Waypoint triggers at x = n,
        // at z 60 and 120, yawed 10 and 20 degrees.
        p.Map_SavePoints = Enumerable.Range(1, 45).Select(n =>
        {
            var points = Part("SavePoints_" + n);
            points.SetActive(false);
            for (int k = 1; k <= 2; k++)
            {
                Trigger("Waypoint", points, new Vector3(n, 0, 60 * k), 10 * k);
            }
            return points;
        }).ToArray();
        // The prefab itself, not a clone.
        p.winFireworks = fireworks;
        Add<RCC_Camera>("RCC Camera");
        var buttons = Add<RCC_MobileButtons>("Mobile Buttons");
        buttons.gasButton = Add<RCC_UIController>("Gas", buttons.gameObject);
        buttons.gasButton.gameObject.AddComponent<ScaleRawimage>();
        buttons.brakeButton = Add<RCC_UIController>("Brake", buttons.gameObject);
        Add<FPSDisplay>("FPS");
    }

    /// <summary>
    /// Resources.Add marks it as an asset, so it never wakes and a scene change does not destroy
    /// it.
    /// </summary>
    static GameObject Prefab(string path, string name) => Resources.Add(path, new GameObject(name));

    static void RegisterPrefabs()
    {
        fireworks = Prefab("Effects/Fireworks", "Fireworks");
        for (int n = 0; n < 3; n++)
        {
            var car = Prefab("Cars/Car_" + n, "Car_" + n);
            // Tagged Player. Each car carries a drive, the controller, a rigidbody, four wheels
            // and a body.
            car.tag = "Player";
            car.AddComponent<CarDrive>();
            var rcc = car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<Rigidbody>();
            // Each wheel object holds both the RCC wheel and the WheelCollider it points to.
            RCC_WheelCollider Wheel(string name)
            {
                var wheel = Part(name, car).AddComponent<RCC_WheelCollider>();
                wheel.wheelCollider = wheel.gameObject.AddComponent<WheelCollider>();
                return wheel;
            }
            rcc.FrontLeftWheelCollider = Wheel("FrontLeft");
            rcc.FrontRightWheelCollider = Wheel("FrontRight");
            rcc.RearLeftWheelCollider = Wheel("RearLeft");
            rcc.RearRightWheelCollider = Wheel("RearRight");
            Part("Body", car).AddComponent<Car_Body>().old_Pos = new Vector3(0, 0.5f, 0);
        }

        for (int n = 1; n <= 45; n++)
        {
            var map = Prefab("Maps/Level_" + n, "Level_" + n);
            // Along each map: the crash trigger at z 100 (5 below the road), the fire at 150 and
            // the finish at 200.
            Trigger("FinishPoint", map, new Vector3(0, 0, 200));
            Trigger("Crashed", map, new Vector3(0, -5, 100));
            // The fire is tagged Particle but gets a CapsuleCollider rather than the plain
            // Collider a Trigger gets.
            var fire = Part("Fire", map, "Particle", new Vector3(0, 0, 150));
            fire.AddComponent<CapsuleCollider>();
            fire.AddComponent<Particle>();
            Part("Windmill", map).AddComponent<Rotate>().Y = 45;
            Part("Fan", map).AddComponent<Rotate_Fan>();
            // Four Rotate_Round objects, named 1 to 4.
            for (int k = 1; k <= 4; k++) Part(k.ToString(), map).AddComponent<Rotate_Round>();
            Trigger("Round", map, new Vector3(5, 0, 80));
            var heli = Part("Helicopter", map, "Untagged", new Vector3(0, 30, 100));
            heli.AddComponent<splineMove>();
            heli.AddComponent<Helicopter>();
            Part("Lights", map).AddComponent<Color_Points>().mat = new Material();
        }

        // The endless road runs along +x from the start piece; each chunk is 100 long, and its
        // path names the finish point of the chunk it follows round the loop.
        var start = Prefab("Endless/Start", "Start");
        // Start's finish point sits 100 along x, at world x 80, which is where Chunk 0 begins.
        start.transform.position = new Vector3(-20, 0, 100);
        Part("FinishPoint", start, "Untagged", new Vector3(100, 0, 0));
        for (int k = 0; k < 5; k++)
        {
            var chunk = Prefab("Endless/" + k, "Chunk " + k);
            // Chunk k spans x 80 + 100k to 180 + 100k; Chunk 2, for example, runs from 280 to 380.
            // Each finish point therefore lands on the next chunk's start.
            chunk.transform.position = new Vector3(80 + 100 * k, 0, 100);
            // k = 0 wraps to 4, so Chunk 0 follows Chunk 4 and Chunk 3 follows Chunk 2.
            chunk.AddComponent<MapPooling>().path = (k == 0 ? 4 : k - 1) + "/FinishPoint";
            Part("FinishPoint", chunk, "Untagged", new Vector3(100, 0, 0));
            // A Waypoint halfway along and a PoolForward trigger near the end of each chunk, both
            // turned 90 degrees about y.
            Trigger("Waypoint", chunk, new Vector3(50, 0, 0), 90);
            Trigger("PoolForward", chunk, new Vector3(90, 0, 0), 90);
        }
    }
}
