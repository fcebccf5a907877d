// The start: the host's part of the game. It registers the game's scenes, built in code with the
// real components and the data a scene would hold, loads scene 0, runs frames and plays the
// commands read from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TerrainComposer2;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code and registers it with PlayerLoop by index: 0 is the garage menu,
/// while 1 and 2 both run Level and differ only in its freeRide flag.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Sizes the per-car and per-level arrays: Garage makes 23 cars, and Level makes 20 levels,
    /// each with its own start point, station, reward, label and time.
    /// </summary>
    public const int CarCount = 23, LevelCount = 20;

    /// <summary>
    /// Only hands delegates to PlayerLoop, so nothing is built here; a scene's objects are made
    /// when its index is loaded, as Host.Start does for 0.
    /// </summary>
    public static void Register()
    {
        PlayerLoop.AddScene(0, "Menu", Garage);
        PlayerLoop.AddScene(1, "Level", () => Level(false));
        PlayerLoop.AddScene(2, "FreeRide", () => Level(true));
    }

    /// <summary>
    /// With a parent, the new object is a child at the parent's origin. If the object already
    /// carries a component of type T, that one is returned instead of adding a second.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject go = parent == null ? new GameObject(name) : Child(parent, name);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Zeroes the local position so the child sits exactly on its parent. Passing active false
    /// makes it start hidden, which Fill and the spoiler and rim parts rely on.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Calls make with each index from 0 to count-1, in that order; for example, Make(3, i =&gt; i
    /// * 250) gives {0, 250, 500}.
    /// </summary>
    static T[] Make<T>(int count, Func<int, T> make)
    {
        return Enumerable.Range(0, count).Select(make).ToArray();
    }

    /// <summary>
    /// Names the materials prefix plus index, so Materials("Paint", 8) yields Paint0 through
    /// Paint7.
    /// </summary>
    static Material[] Materials(string prefix, int count)
    {
        return Make(count, i => new Material(prefix + i));
    }

    /// <summary>
    /// The MeshRenderer lets a builder assign a material to the part and lets Show print it.
    /// </summary>
    static GameObject Part(GameObject parent, string name, bool active = true)
    {
        GameObject go = Child(parent, name, active);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>
    /// Wheels are made in index order and wired as front-left, front-right, rear-left, rear-right.
    /// Each RCC_WheelCollider gets a WheelCollider on the same object.
    /// </summary>
    static RCC_CarControllerV3 Car(string name, GameObject parent = null)
    {
        RCC_CarControllerV3 car = Add<RCC_CarControllerV3>(name, parent);
        RCC_WheelCollider[] wheels = Make(4, i =>
        {
            RCC_WheelCollider w = Add<RCC_WheelCollider>("Wheel" + i, car.gameObject);
            w.gameObject.AddComponent<WheelCollider>();
            return w;
        });
        car.FrontLeftWheelCollider = wheels[0];
        car.FrontRightWheelCollider = wheels[1];
        car.RearLeftWheelCollider = wheels[2];
        car.RearRightWheelCollider = wheels[3];
        return car;
    }

    /// <summary>The field names of the menus, panels and dialogs that a scene starts hidden.</summary>
    static readonly System.Text.RegularExpressions.Regex hidden = new System.Text.RegularExpressions.Regex("((?<!Up)[Mm]enu|[Pp]anel|Dialog|Loading(ScreenObj)?|ShowAD|error|ADD)$");

    /// <summary>
    /// Fills the fields that a scene would have set and this builder left unset: a reference to a
    /// script points at the one instance in the scene; an engine component or a plain object gets
    /// a new child object named after the field; a material, texture or clip a blank placeholder.
    /// </summary>
    static void Fill()
    {
        // The list is taken up front, so objects and components created while filling are not
        // themselves walked in this pass.
        foreach (MonoBehaviour script in PlayerLoop.AllObjects.SelectMany(g => g.GetComponents(typeof(MonoBehaviour))).ToList())
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Skips fields declared by engine types and private fields without SerializeField.
                // Also skips fields already holding a value: any non-engine object, or an engine
                // object that still tests true.
                if (f.DeclaringType.Namespace?.StartsWith("UnityEngine") == true || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    || f.GetValue(script) is object value && (!(value is UnityEngine.Object o) || o))
                    continue;
                Type t = f.FieldType;
                object found = null;
                // A GameObject field gets a hidden child when its name matches the pattern:
                // PauseMenu or ShopPanel start inactive, but a name ending in UpMenu stays active.
                // A script reference takes the first instance in AllObjects order. A clip is 44100
                // * 30 mono samples at 44100 Hz, so 30 seconds.
                if (t == typeof(GameObject))
                    found = Child(script.gameObject, f.Name, !hidden.IsMatch(f.Name));
                else if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Namespace?.StartsWith("UnityEngine") != true)
                    found = PlayerLoop.AllObjects.SelectMany(g => g.GetComponents(t)).FirstOrDefault();
                else if (typeof(Component).IsAssignableFrom(t))
                    found = Child(script.gameObject, f.Name).AddComponent(t);
                else if (t == typeof(Material))
                    found = new Material(f.Name);
                else if (t == typeof(Texture))
                    found = new Texture { name = f.Name };
                else if (t == typeof(AudioClip))
                    found = AudioClip.Create(f.Name, 44100 * 30, 1, 44100, false);
                // Any other field type, or a script type with no instance in the scene, stays
                // null.
                if (found != null)
                    f.SetValue(script, found);
            }
    }

    /// <summary>
    /// Reaches private fields by name. A name that matches no field makes GetField return null, so
    /// the SetValue call throws.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Builds the garage: cars and their parts first, then the menu scripts wired to them, the
    /// camera, then Fill, then the plate text that needs Fill's objects.
    /// </summary>
    static void Garage()
    {
        GameObject cars = new GameObject("Cars");
        RCC_CarControllerV3[] car = Make(CarCount, i => Car("Car" + i, cars));
        GameObject[] carObjects = car.Select(c => c.gameObject).ToArray();
        // Each car body gets its own Body material instance; ChangeMterial receives these bodies
        // along with the eight paint materials.
        GameObject[] bodies = Make(CarCount, i => { GameObject b = Part(carObjects[i], "Body"); b.GetComponent<Renderer>().material = new Material("Body"); return b; });
        // spoilers[s][i] is spoiler s on car i. Only set 0 starts active, so every car first shows
        // its default spoiler; the 11 sets match the 11 names in spoilerFields.
        GameObject[][] spoilers = Make(11, s => Make(CarCount, i => Part(carObjects[i], "Spoiler" + s, s == 0)));
        // Each public RimInput field becomes four parts named after the field, such as DefultRim_0
        // to DefultRim_3. Only DefultRim starts visible.
        RimInput[] rims = Make(CarCount, i =>
        {
            RimInput r = carObjects[i].AddComponent<RimInput>();
            foreach (FieldInfo f in typeof(RimInput).GetFields())
                f.SetValue(r, Make(4, w => Part(car[i].gameObject, f.Name + "_" + w, f.Name == "DefultRim")));
            return r;
        });
        PelakInput[] plates = Make(CarCount, i => carObjects[i].AddComponent<PelakInput>());
        // All cars start hidden after their parts exist, so the menu begins with no car shown.
        foreach (GameObject c in carObjects)
            c.SetActive(false);

        Menumanager menu = Add<Menumanager>("Menumanager");
        menu.Cars = carObjects;
        menu.CarsLogo = Make(CarCount, i => new Texture { name = "Logo" + i });
        menu.CarsLogoMaterial = new Material("CarsLogo");
        // Car i costs i * 250, so car 0 is free and car 22 costs 5500.
        menu.CarsPrice = Make(CarCount, i => i * 250);
        menu.carsDestroy = new GameObject("carsDestroy");
        menu.OnItemPursh = Add<AudioSource>("OnItemPursh");
        ChangeMterial paint = Add<ChangeMterial>("ChangeMterial");
        paint.bodyMaterial = Materials("Paint", 8);
        paint.body = bodies;
        SpoilerSystem spoiler = Add<SpoilerSystem>("SpoilerSystem");
        // Entry s names the SpoilerSystem field that receives spoiler set s, so "defult" gets the
        // initially active set.
        string[] spoilerFields = { "defult", "sp1", "sp2", "sp3", "sp4", "sp5", "sp6", "sp7", "sp8", "sp9", "sp10" };
        for (int s = 0; s < 11; s++)
            Set(spoiler, spoilerFields[s], spoilers[s]);
        spoiler.bodyMaterial = paint.bodyMaterial;
        Add<RimsChange>("RimsChange").RimsInput = rims;
        // Only one RimsChange exists in this scene, so FindFirst returns the one just added.
        FindFirst<RimsChange>().color = Materials("RimColor", 8);
        RimMaterial rimMaterial = Add<RimMaterial>("RimMaterial");
        // carmat1 takes car 0's default rims and carmat20 takes car 19's.
        for (int i = 0; i < 20; i++)
            Set(rimMaterial, "carmat" + (i + 1), rims[i].DefultRim);
        rimMaterial.color = Materials("RimPaint", 8);
        Add<SetPelak>("SetPelak").PlakInput = plates;
        MenuLevel levels = Add<MenuLevel>("MenuLevel");
        levels.LevelsLock = Make(LevelCount, i => Child(levels.gameObject, "LevelLock" + i));
        levels.LoadLevelButton = Make(LevelCount, i => Add<Button>("LevelButton" + i, levels.gameObject));
        // These scripts need no wiring here, so each gets a bare object named after its type; Fill
        // can then point other scripts' references at them.
        foreach (Type t in new[] { typeof(CarsLockSystem), typeof(carsuspen), typeof(CarCamber), typeof(CoinManager), typeof(BuyObjectMenu),
            typeof(Loading), typeof(CarUnlock), typeof(unlocksporti), typeof(TestDokan), typeof(MyketApprate), typeof(LoadCars), typeof(Active), typeof(Load_level) })
            new GameObject(t.Name).AddComponent(t);
        // The upgrade ad panel starts hidden.
        Add<TapsellUpgradeUnlock>("UpgradeAdPanel").gameObject.SetActive(false);
        AdManager ads = Add<AdManager>("AdManager");
        // Each string field gets its own name with "ZoneId" turned into "-zone": a field xZoneId
        // holds "x-zone".
        foreach (FieldInfo f in typeof(AdManager).GetFields().Where(f => f.FieldType == typeof(string)))
            f.SetValue(ads, f.Name.Replace("ZoneId", "-zone"));
        MusicPlayer music = Add<MusicPlayer>("MusicPlayer");
        music.gameObject.AddComponent<AudioSource>();
        // Stereo tracks of 44100 * (20 + 10i) samples at 44100 Hz: 20, 30 and 40 seconds.
        music.Music = Make(3, i => AudioClip.Create("Track" + i, 44100 * (20 + 10 * i), 2, 44100, false));
        Add<MusicPlayer3>("MusicPlayer3");
        Add<ScreenShot>("ScreenShot").androidStoragePath = Path.Combine(Application.persistentDataPath, "Pictures");

        // The camera sits 2 up and 5 back and looks at the pivot at the origin. DragMouseOrbit
        // turns it around that pivot.
        GameObject pivot = new GameObject("CarPivot");
        Camera camera = MainCamera();
        camera.transform.position = new Vector3(0, 2, -5);
        camera.transform.LookAt(pivot.transform);
        camera.gameObject.AddComponent<DragMouseOrbit>().target = pivot.transform;
        // Must run after every scripted object exists so that script references resolve. The loop
        // below casts Custom fields that Fill has just created.
        Fill();
        // Every Custom field except CustomPelak gets a TextMesh and moves under CustomPelak, so
        // Show can print its text.
        foreach (PelakInput plate in plates)
            foreach (FieldInfo f in typeof(PelakInput).GetFields().Where(f => f.Name.Contains("Custom") && f.Name != "CustomPelak"))
                ((GameObject)f.GetValue(plate)).AddComponent<TextMesh>().transform.parent = plate.CustomPelak.transform;
    }

    /// <summary>The main camera, and the screen area tagged "Rotate" that a drag turns it over.</summary>
    static Camera MainCamera()
    {
        // Show reports this camera's position, angles and field of view.
        Camera camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        BoxCollider2D area = Add<BoxCollider2D>("RotateArea");
        area.tag = "Rotate";
        // The area is centred on the screen and covers all of it; the drag command puts the mouse
        // at this position.
        area.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        area.size = new Vector2(Screen.width, Screen.height);
        return camera;
    }

    /// <summary>
    /// Returns the first match in AllObjects order; First throws when no object has one.
    /// </summary>
    static T FindFirst<T>() where T : Component
    {
        return PlayerLoop.AllObjects.Select(g => g.GetComponent<T>()).First(c => c != null);
    }

    /// <summary>
    /// Builds a driving level; freeRide adds a traffic object and sets IsDorDor.
    /// </summary>
    static void Level(bool freeRide)
    {
        Active2 active = Add<Active2>("Active2");
        // Each name is both a car's object name and the Active2 field that receives that car.
        string[] carNames = { "pride", "xantia", "Pegu405", "samand", "L90" };
        // Car body colliders are tagged Player, and the enter and exit commands look for one among
        // the car's children. The arrow floats 3 units above the car.
        RCC_CarControllerV3[] cars = Make(5, i =>
        {
            RCC_CarControllerV3 c = Car(carNames[i]);
            c.tag = "Player";
            c.gameObject.AddComponent<Rigidbody>();
            c.gameObject.AddComponent<Colision>();
            Child(c.gameObject, "CarBody").AddComponent<MeshCollider>().tag = "Player";
            GameObject arrow = Child(c.gameObject, "Arrow");
            arrow.tag = "Arrow";
            arrow.transform.localPosition = new Vector3(0, 3, 0);
            Part(arrow, "ArrowMesh").GetComponent<Renderer>().material = new Material("Arrow");
            return c;
        });
        for (int i = 0; i < 5; i++)
            Set(active, carNames[i], cars[i].gameObject);
        // The CarID preference picks the car, clamped to 0..4: unset gives 0 (pride), and 7 gives
        // 4 (L90).
        RCC_CarControllerV3 chosen = cars[Math.Clamp(PlayerPrefs.GetInt("CarID"), 0, 4)];

        GameplayManager gameplay = Add<GameplayManager>("GameplayManager");
        gameplay.IsDorDor = freeRide;
        gameplay.CarPosition2 = new GameObject("CarPosition2");
        gameplay.CarPosition2.transform.position = new Vector3(500, 0, 0);
        // Only free ride gets a traffic object.
        if (freeRide)
            gameplay.TrafficManager = new GameObject("Traffic");
        LevelManager manager = Add<LevelManager>("Manager");
        manager.tag = "Manager";
        manager.CurrentLevelColision = chosen.gameObject;
        // Level i pays 50 + 10i, from 50 for level 0 to 240 for level 19.
        manager.levelReward = Make(LevelCount, i => 50 + 10 * i);
        // Labels count from one, so index 0 reads "Level 1".
        manager.LevelText = Make(LevelCount, i => "Level " + (i + 1));
        manager.Arrow = cars[0].transform.Cast<Transform>().First(t => t.name == "Arrow").gameObject;
        manager.RewardAdMenu = Child(manager.gameObject, "RewardAdMenu");
        Add<ParkinggManager>("ParkinggManager");
        manager.Levels = new GameObject[LevelCount];
        manager.Station = new GameObject[LevelCount];
        gameplay.CarPosition = new GameObject[LevelCount];
        // Levels sit 200 units apart along z, so level 3 is at z = 600. Each station sits at (20,
        // 0, 50) inside its level.
        for (int i = 0; i < LevelCount; i++)
        {
            GameObject level = manager.Levels[i] = new GameObject("Level" + i);
            level.transform.position = new Vector3(0, 0, i * 200);
            gameplay.CarPosition[i] = Child(level, "StartPoint" + i);
            GameObject station = manager.Station[i] = Child(level, "Station" + i);
            station.transform.localPosition = new Vector3(20, 0, 50);
            GameObject spot = Part(station, "Spot" + i);
            spot.GetComponent<Renderer>().material = new Material("Spot");
            // Four corner triggers per spot, such as Level3Corner2. Each corner is linked to all
            // four corners and shares the spot's renderer.
            TriggerManager[] corners = Make(4, k => Add<TriggerManager>("Level" + i + "Corner" + (k + 1), spot));
            foreach (TriggerManager corner in corners)
            {
                corner.Coll1 = corners[0];
                corner.Coll2 = corners[1];
                corner.Coll3 = corners[2];
                corner.Coll4 = corners[3];
                corner.ParkRenderer = spot.GetComponent<MeshRenderer>();
            }
        }
        LevelTimer timer = Add<LevelTimer>("LevelTimer");
        // Level i allows 60 + 5i seconds: 60 for level 0 and 155 for level 19.
        timer.levelsTime = Make(LevelCount, i => 60f + 5 * i);
        // One hidden object serves as both the timer's and the manager's failed menu.
        timer.FaildPanel = manager.FaildMenu = Child(manager.gameObject, "FaildMenu", false);
        FuelSystem fuel = Add<FuelSystem>("FuelSystem");
        // The fuel ad panel starts hidden, and ShowAd is given the same object.
        fuel.ADpanel = Add<NitroTapsell>("FuelAdPanel").gameObject;
        fuel.ADpanel.SetActive(false);
        Add<ShowAd>("ShowAd").ADpanell = fuel.ADpanel;
        // The repair panel starts hidden, and the button's listener is what shows it. The panel's
        // own script gets the panel and button through the two lines below.
        CarRepairSystem repair = Add<CarRepairSystem>("CarRepairSystem");
        repair.RepairPanel = Add<TapsellVideo3>("RepairPanel").gameObject;
        repair.RepairPanel.SetActive(false);
        Button repairButton = Add<Button>("RepairButton");
        repairButton.onClick.AddListener(() => repair.RepairPanel.SetActive(true));
        repair.RepiarBtn = repairButton.gameObject;
        Set(repair.RepairPanel.GetComponent<TapsellVideo3>(), "RepairPanel", repair.RepairPanel);
        repair.RepairPanel.GetComponent<TapsellVideo3>().RepiarBtn = repair.RepiarBtn;
        Add<TapsellVideo2>("TapsellVideo2").RewardAdMenu = manager.RewardAdMenu;
        Add<TapsellNative2>("TapsellNative2");
        Add<Load_level>("Load_level");
        foreach (Type t in new[] { typeof(RCC_ResetScene), typeof(RestartWithColision), typeof(RotateProp) })
            new GameObject(t.Name).AddComponent(t);
        // rotateAng is not public, so it is written through Set.
        Set(FindFirst<RotateProp>(), "rotateAng", 2f);
        for (int i = 0; i < 3; i++)
            new GameObject("Removable" + i).tag = "removable";
        // SuccsessLvlSound takes the first AudioSource in object order. That is this three-second
        // clip unless an earlier object carries a source.
        Add<AudioSource>("Succseslevel").clip = AudioClip.Create("Succseslevel", 44100 * 3, 1, 44100, false);
        manager.SuccsessLvlSound = FindFirst<AudioSource>();
        MatsuriSoundController matsuri = Add<MatsuriSoundController>("MatsuriSoundController");
        matsuri.gameObject.AddComponent<AudioSource>();
        // Four two-second mono clips go into a field that is not public.
        Set(matsuri, "MatsuriSounds", Make(4, i => AudioClip.Create("Matsuri" + i, 44100 * 2, 1, 44100, false)));

        // The camera follows the chosen car's transform and rigidbody.
        Camera camera = MainCamera();
        CarCamera carCamera = camera.gameObject.AddComponent<CarCamera>();
        carCamera.playerRigid = chosen.GetComponent<Rigidbody>();
        carCamera.Follow = true;
        carCamera.PivotCam = chosen.transform;
        Add<ScreenResolution>("ScreenResolution").MainCamera = camera;
        Add<CameraGameplay>("CameraGameplay");
        // The view point is 10 up and 20 back, looking at the chosen car with a tractionSpeed of
        // 2.
        cameraPosition view = Add<cameraPosition>("cameraPosition");
        view.view = new GameObject("CameraView").transform;
        view.view.position = new Vector3(0, 10, -20);
        view.look = chosen.transform;
        view.tractionSpeed = 2;
        Add<LookAt>("LookAt").Station = manager.Station;

        TC_TerrainNeighbors terrain = Add<TC_TerrainNeighbors>("Terrain");
        terrain.gameObject.AddComponent<Terrain>();
        Add<TC_AutoGenerate>("TerrainGenerator");
        TC_AnimateNode node = Add<TC_AnimateNode>("AnimatedNode");
        node.gameObject.AddComponent<TC_ItemBehaviour>();
        node.rotSpeed = 1;
        // The node drifts 0.01 along x while rotating and fading at speed 1.
        node.moveSpeed = new Vector3(0.01f, 0, 0);
        node.opacitySpeed = 1;
        TC_TerrainMeshArea area = Add<TC_TerrainMeshArea>("TerrainArea");
        for (int i = 0; i < 3; i++)
            Child(area.gameObject, "MeshTerrain" + i);
        area.refresh = true;
        // The three lines after Fill use objects Fill creates: the horn source and the two timer
        // texts, which move under their menus.
        Fill();
        gameplay.horn.clip = AudioClip.Create("Horn", 44100, 1, 44100, false);
        timer.TimerText.transform.parent = manager.Timermenu.transform;
        timer.yourTime.transform.parent = manager.UserEndTimePanel.transform;
    }
}

/// <summary>Plays the typed commands of README.md on the running game.</summary>
public static class Host
{
    /// <summary>
    /// All command feedback and Show output go here; another writer can be swapped in to capture
    /// them.
    /// </summary>
    public static TextWriter Output = Console.Out;

    /// <summary>
    /// Runs one frame on scene 0 before any command is read.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        PlayerLoop.LoadScene(0);
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Among objects sharing a name, active ones come first; the stable sort keeps creation order
    /// within each group. An unknown name throws an ArgumentException, which Run prints.
    /// </summary>
    public static GameObject Named(string name)
    {
        return PlayerLoop.AllObjects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault()
            ?? throw new ArgumentException("no object named " + name);
    }

    /// <summary>
    /// Prefers a Player-tagged object; otherwise takes any car controller, as in the garage, whose
    /// cars carry no tag.
    /// </summary>
    static GameObject PlayerCar()
    {
        return GameObject.FindGameObjectWithTag("Player") ?? UnityEngine.Object.FindObjectOfType<RCC_CarControllerV3>()?.gameObject
            ?? throw new ArgumentException("no car in this scene");
    }

    /// <summary>
    /// A missing argument falls back to the parameter's default or throws. Otherwise it is
    /// converted in the invariant culture, so "1.5" is a valid float, while "x" for an int throws
    /// FormatException.
    /// </summary>
    static object Convert(string arg, ParameterInfo p)
    {
        if (arg == null)
            return p.HasDefaultValue ? p.DefaultValue : throw new ArgumentException("missing argument");
        return System.Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture);
    }

    /// <summary>Runs one command line; returns false on quit, or after the frame in which the game quit.</summary>
    public static bool Run(string line)
    {
        // Splits into at most a command and one argument: "drag 10 -5" gives "drag" and "10 -5". A
        // blank line does nothing and runs no frame.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        string arg = words.Length > 1 ? words[1].Trim() : null;
        try
        {
            switch (words[0])
            {
                // Returns before any frame runs.
                case "quit":
                    return false;
                // show and wait return at once, so neither runs the extra frame below; wait passes
                // its seconds to PlayerLoop.Run.
                case "show":
                    Show();
                    return true;
                case "wait":
                    PlayerLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    return true;
                // Only an enabled button in an active hierarchy responds. An exception from a
                // listener is logged, so the next command still runs.
                case "click":
                    Button button = Named(arg).GetComponent<Button>();
                    if (button != null && button.enabled && button.gameObject.activeInHierarchy)
                    {
                        try
                        {
                            button.onClick.Invoke();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                    else
                        Output.WriteLine("the button " + arg + " does not respond");
                    break;
                case "key":
                    // Parses a KeyCode name, such as Escape, and queues it as released.
                    Input.keysUp.Add(Enum.Parse<KeyCode>(arg));
                    break;
                case "drag":
                    // Expects two numbers, dx and dy. The mouse goes to the Rotate area, or to the
                    // screen centre without one, and every EventTrigger gets the same drag delta.
                    float[] d = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    GameObject area = GameObject.FindGameObjectWithTag("Rotate");
                    Input.mousePosition = area != null ? area.transform.position : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                    Input.mouseHeld = Input.mouseDown = true;
                    Input.mouseAxes = new Vector2(d[0], d[1]);
                    foreach (EventTrigger trigger in UnityEngine.Object.FindObjectsOfType<EventTrigger>())
                        trigger.OnDrag(new PointerEventData { delta = new Vector2(d[0], d[1]) });
                    break;
                // Speed is in km/h; the rigidbody gets metres per second along the car's forward
                // axis, so 36 becomes 10.
                case "drive":
                    GameObject car = PlayerCar();
                    float kmh = float.Parse(arg, CultureInfo.InvariantCulture);
                    car.GetComponent<RCC_CarControllerV3>().speed = kmh;
                    if (car.GetComponent<Rigidbody>() is Rigidbody body)
                        body.velocity = car.transform.forward * (kmh / 3.6f);
                    break;
                // The message is sent both ways: the target receives the car's Player-tagged
                // collider, and the car receives the target's collider.
                case "enter":
                case "exit":
                    string message = words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                    GameObject target = Named(arg), player = PlayerCar();
                    PlayerLoop.SendTo(target, message, player.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.tag == "Player"));
                    PlayerLoop.SendTo(player, message, target.GetComponent<Collider>());
                    break;
                // The collision names the car itself as the other object.
                case "hit":
                    GameObject hitCar = PlayerCar();
                    PlayerLoop.SendTo(hitCar, "OnCollisionEnter", new Collision { gameObject = hitCar });
                    break;
                default:
                    // Any other word is read as Name.Member.
                    Call(words[0], arg);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is OverflowException || e is NullReferenceException)
        {
            // Only the listed exception types reach this handler; they print "? line: message" and
            // skip the frame. Any other exception ends Main.
            Output.WriteLine("? " + line + ": " + e.Message);
            return true;
        }
        // Each remaining command then gets one frame. The result is false once the game has asked
        // to quit.
        PlayerLoop.Frame();
        return !PlayerLoop.Quitting;
    }

    /// <summary>
    /// "Name.SetActive true" switches a named object. Otherwise Name is a script type, and Member
    /// is either a public Slider field to set or a public method to call.
    /// </summary>
    static void Call(string command, string arg)
    {
        string[] parts = command.Split('.');
        if (parts.Length != 2)
            throw new ArgumentException("unknown command");
        if (parts[1] == "SetActive")
        {
            Named(parts[0]).SetActive(bool.Parse(arg));
            return;
        }
        // Searches the assembly that holds Menumanager for an exact, case-sensitive type name.
        Type type = typeof(Menumanager).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0] && typeof(MonoBehaviour).IsAssignableFrom(t))
            ?? throw new ArgumentException("unknown type " + parts[0]);
        // Takes the first enabled instance found; disabled instances are passed over.
        MonoBehaviour component = UnityEngine.Object.FindObjectsOfType(type).Cast<MonoBehaviour>().FirstOrDefault(b => b.enabled)
            ?? throw new ArgumentException("no active " + parts[0]);
        // A public field holding a Slider takes the argument as its new value instead of a method
        // call.
        if (type.GetField(parts[1])?.GetValue(component) is Slider slider)
        {
            slider.value = float.Parse(arg, CultureInfo.InvariantCulture);
            return;
        }
        // Takes the first public instance method with that name and at most one parameter. A
        // parameterless method gets an empty array, so any argument is ignored.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length <= 1)
            ?? throw new ArgumentException("no method " + command);
        try
        {
            method.Invoke(component, method.GetParameters().Select(p => Convert(arg, p)).ToArray());
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the called method is logged, and the command still gets
            // its frame.
            Debug.LogException(e.InnerException);
        }
    }

    /// <summary>Prints every active object that shows something, and the coin and level figures.</summary>
    public static void Show()
    {
        // Prints one line per active object that shows something, with numbers trimmed to three
        // decimals; one third prints as 0.333.
        foreach (GameObject go in PlayerLoop.AllObjects.Where(g => g.activeInHierarchy))
        {
            List<string> parts = new List<string>();
            if (go.GetComponent<Text>() is Text text && text.enabled)
                parts.Add("text \"" + text.text + "\"");
            if (go.GetComponent<TextMesh>() is TextMesh mesh && !string.IsNullOrEmpty(mesh.text))
                parts.Add("plate \"" + mesh.text + "\"");
            if (go.GetComponent<Slider>() is Slider slider)
                parts.Add($"slider {slider.value:0.###}/{slider.maxValue:0.###}");
            if (go.GetComponent<Image>() is Image image)
                parts.Add($"fill {image.fillAmount:0.###}");
            if (go.GetComponent<Button>() is Button button)
                parts.Add(button.enabled ? "button" : "button disabled");
            if (go.GetComponent<Renderer>() is Renderer r && r.sharedMaterial != null)
                parts.Add("material " + r.sharedMaterial.name + " " + r.sharedMaterial.color);
            if (go.GetComponent<RCC_CarControllerV3>() is RCC_CarControllerV3 car)
                parts.Add($"car speed {car.speed} engine {(car.engineRunning ? "on" : "off")} {(car.repaired ? "repaired" : "damaged")} at {car.transform.position}");
            if (go.GetComponent<AudioSource>() is AudioSource audio && audio.clip != null)
                parts.Add($"audio {audio.clip.name} {(audio.isPlaying ? "playing" : "paused")} volume {audio.volume:0.##}{(audio.mute ? " muted" : "")}");
            if (go.GetComponent<AudioSource>() is AudioSource shots && shots.lastOneShot != null)
                parts.Add("last one-shot " + shots.lastOneShot.name);
            if (new[] { typeof(Camera), typeof(CameraGameplay), typeof(cameraPosition), typeof(RotateProp), typeof(TC_AnimateNode) }.Any(t => go.GetComponents(t).Length > 0))
                parts.Add($"at {go.transform.position} facing {go.transform.eulerAngles}" + (go.GetComponent<Camera>() is Camera cam ? $" fov {cam.fieldOfView:0.#}" : ""));
            // An object with no children and only its Transform is printed by name alone, so empty
            // placeholders still appear.
            bool leaf = go.transform.childCount == 0 && go.GetComponents(typeof(Component)).Length == 1;
            if (parts.Count > 0 || leaf)
                Output.WriteLine(go.name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
        }
        // The closing line reads the coin figure through ObscuredPrefs and the rest from
        // PlayerPrefs, along with the time scale.
        Output.WriteLine($"coins {CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SSke")}, car {PlayerPrefs.GetInt("Carid")}, level {PlayerPrefs.GetInt("LevelID")}, time scale {Time.timeScale}");
    }

    /// <summary>
    /// Reads commands until standard input ends or Run returns false.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }
}
