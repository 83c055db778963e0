// Plays the Unity host's part: builds the scenes in code with the values an inspector would hold,
// runs frames and takes the typed commands that README lists, one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Runs Start once, then one command per input line until standard input ends or a script calls
    /// Application.Quit. A failing command prints its message and the loop goes on.
    /// </summary>
    public static void Main()
    {
        Start();
        // Quit is checked before ReadLine, so no further line is read after a command that quits.
        for (string line; !Engine.Quit && (line = Console.ReadLine()) != null;)
        {
            try { Do(line); }
            catch (Exception e) { Console.WriteLine($"cannot do '{line}': {e.Message}"); }
        }
    }

    /// <summary>Starts the game: the build list, then the Menu scene and its first frame.</summary>
    public static void Start()
    {
        // The invariant culture makes interpolated numbers and the plain int.Parse calls in Do
        // read and print alike on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset empties the world and the build list and reloads PlayerPrefs from its file, so a
        // second Start begins from an empty world with the saved preferences.
        Engine.Reset();
        Engine.Scenes.Add(("Menu", Menu));
        // Build indexes are Menu 0 and Level1 to Level15 as 1 to 15. Every level is built by the
        // same Level method.
        for (int i = 1; i <= 15; i++) Engine.Scenes.Add(("Level" + i, Level));
        // LoadScene only records the pending index. The Frame below builds the scene, wakes its
        // scripts and runs their first Start and Update.
        SceneManager.LoadScene("Menu");
        Engine.Frame();
    }

    /// <summary>One typed command; an input (click, slide, key, enter) is followed by a frame.</summary>
    public static void Do(string line)
    {
        // RemoveEmptyEntries tolerates repeated spaces, and a blank line gives no words and is
        // ignored. A missing word throws IndexOutOfRangeException, which Main reports.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            // The third word is optional and is handed to the method's parameters. For example,
            // "click X.Y 3" passes 3 to an int parameter.
            case "click": Click(w[1], w.Length > 2 ? w[2] : null); break;
            // The Slider setter clamps to 0..1, so "slide GameMusic 1.5" stores 1.
            case "slide": Find(w[1]).GetComponent<Slider>().value = Number(w[2]); break;
            case "key": Engine.Press(Enum.Parse<KeyCode>(w[1])); break;
            // The collider passed is the first Collider on the second object. SendMessage does
            // nothing when the first object is inactive in the hierarchy.
            case "enter": Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>()); break;
            // drive, frames, show and get return before the trailing Frame. drive and frames run
            // their own frames, while show and get only read.
            case "drive": Drive(int.Parse(w[1]), new Vector3(Number(w[2]), 0, Number(w[3]))); return;
            case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); return;
            case "show": Show(); return;
            case "get": Console.WriteLine(Get(Find(w[1]), w[2])); return;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
        // Click, slide, key and enter reach here, so the game's scripts answer the input in the
        // very next Update, Invoke and OnGUI pass.
        Engine.Frame();
    }

    /// <summary>The object of that name, an active one first.</summary>
    public static GameObject Find(string name) =>
        Engine.Live.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault()
        ?? throw new ArgumentException("no object " + name);

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Looks in the game's assembly (through MenuMgr) and the engine's (through Component) for a
    /// Component type by short name. The first match wins.
    /// </summary>
    static Type ComponentType(string name) =>
        new[] { typeof(MenuMgr), typeof(Component) }.SelectMany(t => t.Assembly.GetTypes())
            .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
        ?? throw new ArgumentException("no component " + name);

    /// <summary>A button's press: the public method of the active script of that type.</summary>
    static void Click(string target, string argument)
    {
        string[] part = target.Split('.');
        Type type = ComponentType(part[0]);
        // FindObjectsOfType sees only components of active objects. The first one in creation
        // order receives the click.
        var script = (MonoBehaviour)UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault()
            ?? throw new ArgumentException("no active " + part[0]);
        ParameterInfo[] parameters = type.GetMethod(part[1]).GetParameters();
        // Every int parameter gets the argument parsed as a number, and any other parameter gets
        // the object of that name. Engine.Call logs and counts what the method throws instead of
        // passing it on.
        Engine.Call(script, part[1], parameters.Select(p => p.ParameterType == typeof(int) ? (object)int.Parse(argument) : Find(argument)).ToArray());
    }

    /// <summary>Moves the driven car at that velocity, its heading kept, one frame at a time.</summary>
    static void Drive(int frames, Vector3 velocity)
    {
        // Every car in a level is tagged Player but made inactive. The car found is the first one
        // the scene's scripts have activated.
        Transform car = GameObject.FindGameObjectWithTag("Player").transform;
        for (int i = 0; i < frames; i++)
        {
            // Steps by the scaled frame time that Frame will use, so velocity is in units per
            // second of game time. For example, (0,0,60) at timeScale 1 moves 1 unit a frame, and
            // at timeScale 0 it does not move. The move comes before Frame, so that frame's Update
            // sees it.
            car.position = car.position + velocity * (Time.unscaledDeltaTime * Time.timeScale);
            Engine.Frame();
        }
    }

    static void Show()
    {
        // With no GuiMGR instance, the state prints empty.
        Console.WriteLine(FormattableString.Invariant(
            $"scene {SceneManager.GetActiveScene().name}, state {GuiMGR.Instance?.mainstate}, timeScale {Time.timeScale}, volume {AudioListener.volume}, quality {QualitySettings.GetQualityLevel()}"));
        // Only active roots are printed. Show(Transform) then skips inactive children, so a hidden
        // panel and its subtree stay out of the listing.
        foreach (var root in Engine.Live.Where(o => o.transform.parent == null && o.activeSelf).ToList()) Show(root.transform, 1);
        foreach (string label in GUI.Labels) Console.WriteLine("label: " + label);
    }

    static void Show(Transform t, int depth)
    {
        // Each level of depth indents two more spaces.
        string line = new string(' ', 2 * depth) + t.gameObject.name;
        if (t.GetComponent<Text>() is Text text) line += $" \"{text.text}\"";
        if (t.GetComponent<Image>() is Image image) line += FormattableString.Invariant($" fill {image.fillAmount:F2}");
        Console.WriteLine(line);
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) Show(child, depth + 1);
    }

    /// <summary>
    /// The path is "Component.member.member…". At each step a field, public or not, is tried before
    /// a property. For example, "get DriftManager DriftManager.totalDriftScore" prints the drift
    /// score.
    /// </summary>
    static string Get(GameObject o, string path)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        string[] part = path.Split('.');
        object value = o.GetComponent(ComponentType(part[0])) ?? throw new ArgumentException($"no {part[0]} on {o.name}");
        foreach (string member in part.Skip(1))
        {
            FieldInfo field = value.GetType().GetField(member, all);
            value = field != null ? field.GetValue(value)
                : (value.GetType().GetProperty(member, all) ?? throw new ArgumentException("no member " + member)).GetValue(value);
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "null";
    }

    /// <summary>
    /// The parent is set before SetActive, so activeInHierarchy already reflects the parent.
    /// Objects made while a scene is being built do not wake until Load wakes the roots.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>The Menu scene: the kept canvas with its panels, and the showroom.</summary>
    static void Menu()
    {
        // The panels below are children of this canvas, and GameObject.Kept follows the parent.
        // Whatever keeps the canvas across loads therefore keeps them too.
        var canvas = Make("Canvas");
        canvas.AddComponent<DontDestroy>();
        var menu = canvas.AddComponent<MenuMgr>();
        canvas.AddComponent<GuiMGR>();
        canvas.AddComponent<AdsPlugin>();
        menu.BGaudio = canvas.AddComponent<AudioSource>();
        menu.BGaudio.Play();

        // All ten panels start inactive, and the scripts choose which to show.
        menu.Menu = Make("Menu", canvas, false);
        menu.Option = Make("Option", canvas, false);
        menu.Complete = Make("Complete", canvas, false);
        menu.Fail = Make("Fail", canvas, false);
        menu.Level = Make("Level", canvas, false);
        menu.Pause = Make("Pause", canvas, false);
        menu.Car = Make("Car", canvas, false);
        menu.Quit = Make("Quit", canvas, false);
        menu.Game = Make("Game", canvas, false);
        menu.load = Make("Loading", canvas, false);

        menu.MenuCoins = Add<Text>("MenuCoins", menu.Menu);
        menu.MenuGems = Add<Text>("MenuGems", menu.Menu);
        menu.CarCoins = Add<Text>("CarCoins", menu.Car);
        menu.CarGems = Add<Text>("CarGems", menu.Car);
        menu.steeringsett = Add<Button>("Steering", menu.Option);
        menu.buttonsett = Add<Button>("Buttons", menu.Option);
        menu.Gyrosett = Add<Button>("Gyro", menu.Option);
        menu.q1 = Add<Button>("Low", menu.Option);
        menu.q2 = Add<Button>("Medium", menu.Option);
        menu.q3 = Add<Button>("High", menu.Option);
        menu.Gamemusic = Add<Slider>("GameMusic", menu.Option);
        menu.BGmusic1 = Add<Slider>("BGMusic", menu.Option);
        menu.Panels = new[] { Make("CarPanel", menu.Car, false) };

        var shop = Add<CarManager>("Shop", menu.Car);
        for (int i = 1; i <= 6; i++)
        {
            // Set by reflection from the field names Car1lock to Car6lock and Car1buy to Car6buy.
            // A missing field makes GetField return null, and the call then throws.
            typeof(CarManager).GetField($"Car{i}lock").SetValue(shop, Make($"Car{i}Lock", menu.Car));
            typeof(CarManager).GetField($"Car{i}buy").SetValue(shop, Make($"Car{i}Buy", menu.Car));
        }
        shop.Purchased = Make("Purchased", menu.Car, false);
        shop.NoCoin = Make("NoCoin", menu.Car, false);
        shop.noGem = Make("NoGem", menu.Car, false);

        // Each bar gets an Image and each stat the value 100; the totals keep their defaults.
        var stats = Add<weaponUI>("Stats", menu.Car);
        // Only public instance fields are filled. Each Image field gets a child Image named after
        // the field, and each float field not ending in "total" gets 100.
        foreach (FieldInfo field in typeof(weaponUI).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (field.FieldType == typeof(Image)) field.SetValue(stats, Add<Image>(field.Name, menu.Car));
            else if (field.FieldType == typeof(float) && !field.Name.EndsWith("total")) field.SetValue(stats, 100f);
        }

        var levels = Add<UNLOCKLevel>("Levels", menu.Level);
        // There are 15 padlocks, all active, but only 10 completion markers, all inactive.
        levels.LockedIMages = Enumerable.Range(1, 15).Select(i => Make("Padlock" + i, menu.Level)).ToArray();
        levels.CompleteImages = Enumerable.Range(1, 10).Select(i => Make("Done" + i, menu.Level, false)).ToArray();

        var camera = Add<SmoothFollow3>("Camera");
        // The camera stands at x 30, the middle of the seven showcase cars placed at x 0, 10 and
        // so on up to 60 by the loop below.
        camera.transform.position = new Vector3(30, 5, -30);
        camera.TargetSEC = Make("Viewpoint").transform;
        camera.TargetSEC.position = new Vector3(30, 0, 0);
        camera.target_cars = new Transform[7];
        camera.Spotlights = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            camera.target_cars[i] = Add<CarRotation>("ShowCar" + i).transform;
            camera.target_cars[i].position = new Vector3(10 * i, 0, 0);
            camera.Spotlights[i] = Make("Spotlight" + i, null, false);
        }
    }

    /// <summary>A level: seven cars of which LevelMGr drives the saved one, the course along +z and the chase camera.</summary>
    static void Level()
    {
        var level = Add<LevelMGr>("LevelMGr");
        level.Vehicles = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // All seven cars start inactive. Each has a Collider on itself (tag Player) and on a
            // Body child (tag Car).
            GameObject car = level.Vehicles[i] = Make("Car" + i, null, false);
            car.tag = "Player";
            car.AddComponent<Collider>();
            GameObject body = Make("Body", car);
            body.tag = "Car";
            body.AddComponent<Collider>();
        }
        level.Time1 = Add<Text>("Timer");
        level.fillimage = Add<Image>("TimeBar");
        // 120 seconds of scaled time is 7200 frames at 1/60 s and timeScale 1.
        level.RemainingTime = level.TotalTime = 120;

        Add<DriftManager>("DriftManager");
        Add<newStartGame>("Start");
        var finish = Add<GamOVerTrigger>("Finish");
        finish.transform.position = new Vector3(0, 0, 280);
        finish.LevelComplete = 6000;
        finish.LevelObjective = Make("Objective", null, false);
        GameObject next = finish.gameObject;
        // Built from last to first, so each checkpoint's Next is the one after it. Checkpoint3
        // sits at z 200, Checkpoint2 at 120 and Checkpoint1 at 40, leading to Finish at 280. Only
        // Checkpoint1 starts active.
        for (int i = 3; i >= 1; i--)
        {
            var checkpoint = Add<changecolor>("Checkpoint" + i, null, i == 1);
            checkpoint.transform.position = new Vector3(0, 0, 80 * i - 40);
            checkpoint.CGcolorRender = checkpoint.gameObject.AddComponent<MeshRenderer>();
            checkpoint.Next = next;
            next = checkpoint.gameObject;
        }

        var camera = Add<SmoothFollow3>("Camera");
        camera.transform.position = new Vector3(0, 3, -3);
        // Empty arrays, since only the showroom camera cycles through cars and spotlights.
        camera.target_cars = new Transform[0];
        camera.Spotlights = new GameObject[0];
        // The saved "Car" index, 0 when none is saved, picks which of the seven cars the camera
        // follows.
        camera.TargetSEC = level.Vehicles[PlayerPrefs.GetInt("Car")].transform;
        camera.gameObject.AddComponent<FPSDisplay>();
        Add<scrollUv>("Arrow").gameObject.AddComponent<MeshRenderer>();
    }
}
