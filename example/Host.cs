// The console host: it does the engine's part. It builds the Menu, Game, Scores and Demo scenes
// from the scripts with the values the inspector would hold, runs frames and passes on what the
// player does, one command a line (README). Art is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Static state shared by every command: the Engine world, the asset table and one scores server.
/// Start must run before Do, whose commands act on the scenes Start registers.
/// </summary>
public static class Host
{
    /// <summary>
    /// Made on the first Start only, so a later Start keeps its loopback URL and the records
    /// already posted.
    /// </summary>
    static ScoresServer server;
    /// <summary>
    /// Filled by Asset as scenes are built. A later asset of the same name replaces the entry, and
    /// Parse throws KeyNotFoundException on an unknown name.
    /// </summary>
    static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

    public static void Start()
    {
        // Reset clears the registered scenes too, so the AddScene calls must follow it. Their
        // order gives the build indexes Menu 0, Game 1, Scores 2 and Demo 3, the numbers passed to
        // OnLevelWasLoaded.
        Engine.Reset();
        if (server == null) server = new ScoresServer();
        Engine.AddScene("Menu", BuildMenu);
        Engine.AddScene("Game", BuildGame);
        Engine.AddScene("Scores", BuildScores);
        Engine.AddScene("Demo", BuildDemo);
        Do("load Menu");
    }

    // Names with spaces go in double quotes.
    public static void Do(string line)
    {
        // Splits on whitespace, but a double-quoted run becomes one word without its quotes: show
        // "Main Camera" gives the words show and Main Camera. A quote with no closing partner
        // stays inside its word.
        var words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        // A missing word, an unknown object or a bad number throws into the catch below, so the
        // line is reported and reading goes on.
        try
        {
            switch (words.Count == 0 ? "" : words[0])
            {
                case "": break;
                // LoadLevel only marks the scene. The first Frame builds it at its end, and the
                // second runs the new behaviours' Start and first Update. An unknown name is
                // logged, and both frames still run.
                case "load": Application.LoadLevel(words[1]); Engine.Frame(); Engine.Frame(); break;
                // Runs whole frames of 1/60 second, rounded to the nearest frame: wait 1 runs 60
                // frames and wait 0.01 runs one.
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "press": Engine.Press(words[1]); Engine.Frame(); break;
                // Takes the raw line, so quotes and inner spaces are typed as given. A bare type
                // throws in Substring. No frame runs here.
                case "type": Engine.Type(line.Trim().Substring(5)); break;
                case "call": Call(Find(words[1]), words[2], words.Count > 3 ? words[3] : null); break;
                // Words after the member path are joined with single spaces, so a value with
                // spaces needs no quotes. Only the first two dot-separated parts of the path are
                // used.
                case "set": Set(Find(words[1]), words[2].Split('.'), string.Join(" ", words.Skip(3))); break;
                case "show": Show(Find(words[1])); break;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }
        catch (Exception e)
        {
            // Methods run through reflection throw TargetInvocationException, and its inner
            // exception holds the game's own message.
            Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
        }
    }

    static GameObject Find(string name)
    {
        // Active objects sort first (false sorts before true), and OrderBy is stable. So the first
        // active object of that name in Engine.Objects wins, and an inactive one is used only when
        // none is active.
        var found = Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        if (found == null) throw new ArgumentException("no object named " + name);
        return found;
    }

    // What a UI event does: the first component of the object (or the object itself) with the method.
    static void Call(GameObject target, string method, string arg)
    {
        // Components are tried in GetComponents order and the GameObject last, so the object's own
        // methods, such as SetActive, are reached when no component has a method of that name.
        foreach (var o in target.GetComponents<Component>().Cast<object>().Concat(new[] { target }))
        {
            // Public and non-public methods both count, as long as they take at most one
            // parameter. When several overloads match, reflection's order decides which one is
            // used.
            var m = o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            if (m == null) continue;
            var parameters = m.GetParameters();
            // A one-parameter method called with no argument gets null, which Invoke turns into
            // the default value for a value-type parameter such as int.
            m.Invoke(o, parameters.Length == 0 ? null : new[] { Parse(arg, parameters[0].ParameterType) });
            return;
        }
        throw new ArgumentException("no method " + method + " on " + target.name);
    }

    static void Set(GameObject target, string[] member, string value)
    {
        // Transform is reached through target.transform. Otherwise the component's type name must
        // match exactly, with base types not counting, and First throws when nothing matches.
        object component = member[0] == "Transform" ? target.transform : target.GetComponents<Component>().First(c => c.GetType().Name == member[0]);
        // A public field wins over a property of the same name. With neither, property is null and
        // SetValue throws, which is reported as an error.
        var field = component.GetType().GetField(member[1]);
        if (field != null) field.SetValue(component, Parse(value, field.FieldType));
        else
        {
            var property = component.GetType().GetProperty(member[1]);
            property.SetValue(component, Parse(value, property.PropertyType));
        }
    }

    // An object's name stands for its component of the type; an asset's name for the asset.
    static object Parse(string value, Type type)
    {
        if (value == null) return null;
        // This check comes before the asset case because a Component is also an Object. The value
        // names an object, and that object's first component of the wanted type is passed, or null
        // if it has none.
        if (typeof(Component).IsAssignableFrom(type)) return Find(value).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        if (typeof(Object).IsAssignableFrom(type)) return assets[value];
        if (type == typeof(Vector3))
        {
            // "0, 90, 0" gives (0, 90, 0). Fewer than three parts throws, and extra parts are
            // ignored.
            var v = value.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        // Handles numbers, strings and bools in any case. A type Convert cannot reach from a
        // string, such as an enum, throws InvalidCastException.
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    static void Show(GameObject target)
    {
        var parent = target.transform.parent;
        Console.WriteLine(target.name + ": active " + target.activeInHierarchy + ", position " + target.transform.position + ", facing " + target.transform.forward
            + (parent == null ? "" : ", child " + target.transform.GetSiblingIndex() + " of " + parent.name));
        foreach (var c in target.GetComponents<Component>())
        {
            // Values are read lazily inside string.Join, so a throwing getter stops the listing
            // after the earlier lines are already printed. Indexers and properties declared on
            // Object or Component, such as name, are left out.
            var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + " " + Text(f.GetValue(c)));
            var properties = c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.DeclaringType != typeof(Object) && p.DeclaringType != typeof(Component) && p.GetIndexParameters().Length == 0)
                .Select(p => p.Name + " " + Text(p.GetValue(c)));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields.Concat(properties)));
        }
    }

    static string Text(object value)
    {
        // Material is checked before the Object case so its properties are shown. String is
        // checked before IEnumerable, which would otherwise list its characters.
        var material = value as Material;
        if (material) return material.name + " " + Text(material.properties);
        if (value is Object) return (Object)value ? ((Object)value).name : "null";
        if (value is string) return "\"" + value + "\"";
        if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Text)) + "]";
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// x, y and z are offsets from the parent's position: a child of the zombie at z 20 with no
    /// offsets stands at (0, 0, 20). Wake does nothing while a scene loads, so behaviours made here
    /// wake only once LoadScene finishes the build.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() { return Make(name, parent).AddComponent<T>(); }

    static T Asset<T>(T asset) where T : Object
    {
        assets[asset.name] = asset;
        return asset;
    }

    /// <summary>
    /// length alone sets how long AudioSource.isPlaying stays true after Play; for the hit clip
    /// that is half a second of game time.
    /// </summary>
    static AudioClip Clip(string name, float length) { return Asset(new AudioClip { name = name, length = length }); }

    /// <summary>
    /// Camera.main looks for this tag on an enabled camera of an active object. If several cameras
    /// qualify, the first one found wins.
    /// </summary>
    static Camera MainCamera(GameObject parent = null, float y = 1, float z = 0)
    {
        var camera = Make("Main Camera", parent, y: y, z: z).AddComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        return camera;
    }

    static void BuildMenu()
    {
        MainCamera().gameObject.AddComponent<AudioSource>().clip = Clip("menu music", 120);
        var menu = Add<MenuController>("Menu");
        menu.Loading = Make("Loading", active: false);
        menu.HF2Window = Make("HF2Window");
        menu.HF2StoreLink = "https://store.example/promo";
        var settings = Add<SettingsController>("Settings");
        settings.Window = Make("SettingsWindow", active: false);
        settings.MusicSlider = Add<Slider>("MusicSlider", settings.Window);
        settings.SoundSlider = Add<Slider>("SoundSlider", settings.Window);
        settings.AimSensitivitySlider = Add<Slider>("AimSlider", settings.Window);
        settings.AreJoysticksSwitchedToggle = Add<Toggle>("JoysticksToggle", settings.Window);
        settings.FpsInputController = Add<FPSInputController>("FPSInput");
        var services = Make("Services");
        var ads = services.AddComponent<UnityAdsController>();
        ads.UnityAdsAndoidGameID = "1000001";
        ads.UnityAdsIOSGameID = "1000002";
        services.AddComponent<UnityAnalyticsIntegration>();
        services.AddComponent<EventsSender>();
        var support = Add<SupportFreeGamesMessageBox>("SupportBox");
        support.FaceBookURL = "https://facebook.example/page";
        support.MessageBoxObject = Make("SupportWindow", support.gameObject);
    }

    static void BuildGame()
    {
        var player = Make("Player");
        player.tag = "Player";
        var controller = Add<GameController>("GameController");
        controller.Player = player.transform;
        controller.playerGameObject = player;
        controller.mainCamera = MainCamera(player, 1.6f);
        controller.fallCamera = Add<Camera>("FallCamera", player);
        controller.fallCamera.gameObject.SetActive(false);
        controller.playerLight = Make("PlayerLight", player);
        controller.playerLight.AddComponent<Light>();
        controller.gameObject.AddComponent<AudioSource>();
        controller.gameObject.AddComponent<AudioController>().Hit = Clip("hit", 0.5f);
        controller.ExitWindow = Make("ExitWindow", active: false);
        controller.timeText = Add<Text>("TimeText");
        controller.scoreText = Add<Text>("ScoreText");
        controller.scoreShadowText = Add<Text>("ScoreShadowText");
        controller.blood = Add<Image>("Blood");
        controller.blood.color = new Color(1, 1, 1, 0);
        controller.blood1 = Asset(new Sprite { name = "blood1" });
        controller.blood2 = Asset(new Sprite { name = "blood2" });
        controller.Music = Add<AudioSource>("Music");
        controller.Music.clip = Clip("game music", 120);

        var zombie = Make("Melty Zombie", z: 20);
        var body = zombie.AddComponent<CharacterController>();
        // The zombie's sphere of radius 0.8 sits one unit above its position, and raycasts and
        // triggers test against it.
        body.center = new Vector3(0, 1, 0);
        body.radius = 0.8f;
        zombie.AddComponent<Animator>();
        zombie.AddComponent<AudioSource>();
        zombie.AddComponent<Rigidbody>();
        controller.ai = zombie.AddComponent<AI>();
        controller.ai.followObject = player.transform;
        controller.ai.Blood1 = Make("Blood1", zombie, active: false);
        controller.ai.Blood2 = Make("Blood2", zombie, active: false);
        controller.ai.attackAudio = Clip("attack", 1.5f);
        controller.ai.chaseAudio = Clip("chase", 2);

        var dog = Make("Dog", x: 6, z: -6);
        dog.AddComponent<CharacterController>();
        dog.AddComponent<Animator>();
        dog.AddComponent<DogControl>();
        var cow = Make("Cow", x: -15, z: 15);
        cow.AddComponent<CharacterController>();
        cow.AddComponent<Animation>();
        cow.AddComponent<FSM>().iamACow = true;

        // Sun, sunSet and sunRise carry radius-5 spheres, so their triggers fire only when two
        // centres come within 10 units. At the start the sun is about 141 units from each of the
        // other two.
        var sun = Make("Sun", y: 100);
        sun.AddComponent<Light>();
        sun.AddComponent<Collider>().radius = 5;
        var dayNight = sun.AddComponent<DayNight>();
        dayNight._Sun = sun;
        dayNight._rotationPoint = Make("SunPivot");
        dayNight._skybox = Asset(new Material { name = "Skybox" });
        dayNight._waterMat = Asset(new Material { name = "Water" });
        dayNight.day = new Color(0.6f, 0.6f, 0.6f);
        dayNight.night = new Color(0.05f, 0.05f, 0.1f);
        dayNight.riverDay = new Color(0.2f, 0.5f, 0.6f);
        dayNight.riverNight = new Color(0.02f, 0.05f, 0.1f);
        dayNight.dayFog = new Color(0.7f, 0.7f, 0.7f);
        dayNight.nightFog = new Color(0.05f, 0.05f, 0.08f);
        dayNight._sunSpeed = 10;
        dayNight.smooth = 1;
        Make("sunSet", z: -100).AddComponent<Collider>().radius = 5;
        Make("sunRise", z: 100).AddComponent<Collider>().radius = 5;
        Add<LightControll>("Lights").sun = sun;
        // All three lights share the name Point light, so call, set and show reach only the first
        // one in Engine.Objects.
        for (int i = 0; i < 3; i++)
        {
            var pointLight = Make("Point light", x: 10 * i, y: 3, z: 5);
            pointLight.AddComponent<Light>().enabled = false;
            pointLight.AddComponent<LightFlickering>().smooth = 5;
        }
    }

    static void BuildScores()
    {
        MainCamera();
        var scores = Add<ScoresController>("Scores");
        scores.CurrentScore = Add<Text>("CurrentScore");
        scores.CurrentScoreShadow = Add<Text>("CurrentScoreShadow");
        scores.BestScore = Add<Text>("BestScore");
        scores.BestScoreShadow = Add<Text>("BestScoreShadow");
        scores.InputWindow = Make("InputWindow");
        scores.PlayerNameInput = Add<Text>("PlayerNameInput", scores.InputWindow);
        scores.RanksWindow = Make("RanksWindow", active: false);
        scores.Loading = Make("Loading", active: false);
        scores.Facebook = "https://facebook.example/page";
        Add<KeyboardInputScript>("NameInput").inputText = scores.PlayerNameInput;
        var ranks = Make("Ranks");
        var list = ranks.AddComponent<ScoreListController>();
        // ScoreListController's Awake subscribes to this Database. That works because behaviours
        // wake after the build, once this field has been set.
        list.Database = ranks.AddComponent<Database>();
        // Every load of Scores uses the same server, so scores posted earlier in the run stay in
        // the ranking.
        list.Database.ApiUrl = server.Url;
        // Builds six rows. ShowScores fills one row per record it receives and blanks the rest.
        list.Rows = Enumerable.Range(1, 6).Select(i => Add<Text>("Row" + i, scores.RanksWindow)).ToArray();
        scores.scoreListController = list;
        var thanks = Add<ThanksMessageBox>("ThanksBox");
        thanks.MessageBoxObject = Make("ThanksWindow", thanks.gameObject, active: false);
        scores.RateMessageBox = Add<RateMessageBox>("RateBox");
        scores.RateMessageBox.MessageBoxObject = Make("RateWindow", scores.RateMessageBox.gameObject, active: false);
        scores.RateMessageBox.ThanksMessageBox = thanks;
        scores.RateMessageBox.AndroidRateURL = "https://play.example/store/game";
        scores.RateMessageBox.iOSRateURL = "https://apps.example/game";
        scores.RateMessageBox.WP8RateURL = "https://windows.example/game";
    }

    static void BuildDemo()
    {
        // The camera sits 10 units behind the origin, so Target at z 10 is 20 units ahead of it.
        var camera = MainCamera(z: -10);
        Add<Play>("Play");
        var target = Make("Target", z: 10);
        Add<cameraFollow>("Follower").target = target.transform;
        Add<LookAtBehaviour>("Looker").Target = target.transform;
        Make("Billboard", x: 5).AddComponent<LookAtCameraBehaviour>();
        Add<RotateBehaviour>("Rotator").RotationAmount = new Vector3(0, 90, 0);
        Add<Samoflange>("Samoflange");
        var scroller = Make("Scroller");
        scroller.AddComponent<Renderer>().materials = new[] { Asset(new Material { name = "Scrolling" }) };
        scroller.AddComponent<ScrollBehaviour>();
        var canvas = Make("Canvas");
        Make("Panel", canvas, active: false).AddComponent<BringToFront>();
        Make("Background", canvas);
        var sign = Make("Sign", z: 10);
        sign.AddComponent<Renderer>();
        sign.AddComponent<TelladorCO>();
        var button = Make("Button");
        button.AddComponent<Button>();
        button.AddComponent<temp>();
        var door = Add<DoorControl>("Door");
        door.teleportTo = target.transform;
        door.camToEnable = camera;
        door.camToDisable = camera;
        Add<RespawnController>("Respawn");
        Add<GestureControllerTest>("Gestures");
    }
}
