// The Unity player's part: the build list, the objects each scene holds (only what the scripts
// look up, use or draw), and the typed commands of a player. The scene files themselves are not
// in the repository.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // Build indexes follow this order: 0 is the main menu, 1 level selection, 2 car selection,
        // 3 the store, 4 to 23 are Level 1 to Level 20 (Level n at index n + 3), and 24 is the
        // exit scene; each entry pairs a scene name with the method that builds its objects.
        Player.BuildList = new[] { new Scene("Main Menu", MainMenu), new Scene("Level Selection", LevelSelection),
            new Scene("Car Selection", CarSelection), new Scene("Store", Store) }
            .Concat(Enumerable.Range(1, 20).Select(i => new Scene("Level " + i, Level)))
            .Concat(new[] { new Scene("exit", Exit) }).ToList();
    }

    // Public skins, textures and clips left empty get blank placeholders named after the field.
    static T Filled<T>(T script) where T : MonoBehaviour
    {
        // GetFields without binding flags sees only public fields, and GetValue returns object, so
        // the null test is a plain reference test; fields that already hold a value, and fields of
        // other types, are left unchanged.
        foreach (var f in typeof(T).GetFields().Where(f => f.GetValue(script) == null))
        {
            if (f.FieldType == typeof(GUISkin)) f.SetValue(script, new GUISkin { name = f.Name });
            else if (f.FieldType == typeof(Texture2D)) f.SetValue(script, new Texture2D(64, 64) { name = f.Name });
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
        }
        // Returning the same script lets a caller fill it and keep a typed reference in one
        // expression.
        return script;
    }

    static GameObject Camera(bool withAudio = true)
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // Menu scenes get an AudioSource on the camera; Level passes false because each car there
        // carries its own source, which CarController plays through.
        if (withAudio) camera.AddComponent<AudioSource>();
        return camera;
    }

    static GameObject[] Cars(Action<GameObject> parts)
    {
        // Makes four cars named Car1 to Car4, and the callback adds a car's components before the
        // array is returned, so all four cars in a scene get the same parts.
        return Enumerable.Range(1, 4).Select(i => { var car = new GameObject("Car" + i); parts(car); return car; }).ToArray();
    }

    static void MainMenu() { Filled(Camera().AddComponent<MainMenuSceneScript>()); }

    static void LevelSelection() { Filled(Camera().AddComponent<LevelSelectionSceneScript>()); }

    static void Store() { Filled(Camera().AddComponent<StoreScript>()); }

    static void CarSelection()
    {
        var script = Filled(Camera().AddComponent<CarSelectionSceneScript>());
        // Here the cars only get CarRotationScript; Level gives the same four names their driving
        // parts instead.
        script.cars = Cars(car => car.AddComponent<CarRotationScript>());
        script.texture_loading = new GameObject("Loading");
        // The loading object starts inactive, so GameObject.Find and FindGameObjectWithTag skip it
        // until a script activates it.
        script.texture_loading.SetActive(false);
        new GameObject("Timer").AddComponent<Timer>();
        var background = new GameObject("Background") { tag = "bg1" };
        background.AddComponent<GUITexture>();
        background.AddComponent<CarSelectionSceneMultiresolution>();
    }

    // Levels 1 to 20: the car at the origin facing +z, the parking ahead and below it, a wall
    // behind it, and from scene 9 on a coin on the way.
    static void Level()
    {
        var camera = Camera(false);
        // The camera sits ten units behind and five above a car at the origin facing +z, which is
        // where SmoothFollow's defaults (distance 10, height 5) settle it, so the camera starts
        // without a swing.
        camera.transform.position = new Vector3(0, 5, -10);
        var play = camera.AddComponent<GamePlayScript>();
        camera.AddComponent<SmoothFollow>();
        play.cars = Cars(car =>
        {
            car.tag = "Collider";
            Filled(car.AddComponent<CarController>());
            // Builds four wheels from x in {-1, 1} and z in {-1.3, 1.3}, for example (-1, -0.3,
            // 1.3) at the front left, each parented to the car so that Rotation can turn them.
            car.AddComponent<Rotation>().wheels = new[] { -1f, 1f }.SelectMany(x => new[] { -1.3f, 1.3f }.Select(z =>
            {
                var wheel = new GameObject("Wheel");
                // The parent is set first, so the local position below is measured from the car
                // rather than from the world origin.
                wheel.transform.parent = car.transform;
                wheel.transform.localPosition = new Vector3(x, -0.3f, z);
                return wheel.transform;
            })).ToArray();
            car.AddComponent<Detection>();
            car.AddComponent<CollisionDetection>();
            car.AddComponent<AudioSource>();
            car.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        });
        new GameObject("Label").AddComponent<GUITexture>();
        new GameObject("Loading") { tag = "Loading" };
        var parking = new GameObject("Parking");
        // The parking's centre is 20 units ahead. With the default engine of 50, CarController
        // moves 10 units a second, so full throttle reaches it in about two seconds. Its collider,
        // 6 deep, spans z 17 to 23.
        parking.transform.position = new Vector3(0, -1, 20);
        parking.AddComponent<BoxCollider>().size = new Vector3(4, 0.2f, 6);
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(0, 0, -8);
        // The wall's collider spans z -8.5 to -7.5, and the car's box, 4 long, ends at z -2, so
        // reversing about 5.5 units meets the wall.
        wall.AddComponent<BoxCollider>().size = new Vector3(10, 3, 1);
        // With the build order from Register, index 9 is Level 6, so Levels 1 to 5 end here and
        // Levels 6 to 20 also get the coin.
        if (Application.loadedLevel < 9)
            return;
        var box = new GameObject("Coin Box");
        // The coin box sits halfway between the car's start and the parking, on the straight line
        // the car drives.
        box.transform.position = new Vector3(0, 0, 10);
        box.AddComponent<Animation>();
        var coin = new GameObject("Coin") { tag = "Coin" };
        // The coin sits at the box's centre, so moving or animating the box carries the coin with
        // it.
        coin.transform.parent = box.transform;
        coin.transform.localPosition = Vector3.zero;
        coin.AddComponent<CoinScript>().IsRotate = true;
        coin.AddComponent<BoxCollider>().isTrigger = true;
    }

    static void Exit()
    {
        Camera();
        var background = new GameObject("Background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<MultiresolutionObject>();
        foreach (var check in new[] { 1, 0 })
        {
            var button = new GameObject(check == 1 ? "Yes" : "No");
            // Yes (check 1) goes left at x -2 and No (check 0) goes right at x 2; the check value
            // is the only thing that tells the two exitd buttons apart.
            button.transform.position = new Vector3(check == 1 ? -2 : 2, -1, 0);
            button.AddComponent<BoxCollider>();
            button.AddComponent<exitd>().check = check;
        }
    }
}

public static class Commands
{
    /// <summary>
    /// Invariant culture keeps the decimal point a dot whatever the machine's locale; a word that
    /// is not a number throws FormatException.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    // Runs one typed command; each runs at least one frame.
    public static void Run(string line)
    {
        // Splits on spaces and tabs and drops empty entries, so "tap   Play" gives two words.
        var w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame.
        if (w.Length == 0) return;
        float x;
        switch (w[0])
        {
            case "tap":
                // Two numeric words mean screen coordinates, so "tap 120 40" taps there. Anything
                // else is treated as a name: "tap Level 1" taps "Level 1" because "Level" does not
                // parse. "tap 5 x" throws when the second word is parsed.
                if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) Player.Tap(x, Number(w[2]));
                else TapNamed(string.Join(" ", w.Skip(1)));
                break;
            case "drag":
                // The arguments are x, y and a vertical distance. "drag 100 300 -200" presses at
                // (100, 300), moves through y 280, 260 and on to 100 in ten steps, then releases
                // at (100, 100). Fewer than three numbers throws.
                float y = Number(w[2]), dy = Number(w[3]);
                x = Number(w[1]);
                Player.MouseDown(x, y);
                for (int i = 1; i <= 10; i++) Player.MouseMove(x, y + dy * i / 10);
                Player.MouseUp(x, y + dy);
                break;
            case "key":
                // The word must be a KeyCode name in its exact case, such as Escape.
                Player.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                break;
            case "wait":
                Player.Wait(Number(w[1]));
                break;
            case "screen":
                // One frame runs first, so the listing shows what the current scene draws now.
                Player.Frame();
                foreach (var r in Player.LastGUI) Player.Print("  " + r);
                break;
            case "prefs":
                Player.Frame();
                // Ordinal key order keeps the listing the same from run to run.
                foreach (var p in Player.Prefs().OrderBy(p => p.Key, StringComparer.Ordinal)) Player.Print("  " + p.Key + " = " + p.Value);
                break;
            case "drive":
                // "drive 1 -0.5 2" holds full throttle with some left steering for two seconds,
                // then releases both axes so the car does not keep going.
                Player.Axis("Vertical", Number(w[1]));
                Player.Axis("Horizontal", Number(w[2]));
                Player.Wait(Number(w[3]));
                Player.Axis("Vertical", 0);
                Player.Axis("Horizontal", 0);
                break;
            default:
                // An unknown command still runs a frame.
                Player.Print("unknown command: " + line);
                Player.Frame();
                break;
        }
    }

    // Taps the button the last frame drew with that skin, else touches the scene object of that name.
    static void TapNamed(string name)
    {
        // The previous frame's records are reused when they hold that skin; otherwise one frame
        // runs, so a scene that was just loaded has drawn its GUI.
        if (!Player.LastGUI.Any(r => r.skin == name)) Player.Frame();
        var buttons = Player.LastGUI.Where(r => r.kind == "button" && r.skin == name).ToList();
        // An enabled button wins. A disabled one is still tapped, but GUI.Button returns false for
        // it.
        var button = buttons.FirstOrDefault(r => r.enabled) ?? buttons.FirstOrDefault();
        if (button != null)
        {
            // Taps the rectangle's centre: a button at (10, 20, 100, 40) is tapped at (60, 40).
            Player.Tap(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
            return;
        }
        // Find sees only active objects, so an inactive object of that name is reported as
        // missing.
        var target = GameObject.Find(name);
        if (target == null) Player.Print("nothing to tap: " + name);
        Player.Touch(target);
    }
}

public static class Program
{
    public static void Main()
    {
        // The build list must exist before LoadScene(0) opens the main menu.
        Scenes.Register();
        Player.Echo = true;
        Player.LoadScene(0);
        // The first frame runs before any command is read.
        Player.Frame();
        string line;
        // Reading stops at the end of input or once the game has quit.
        while (!Player.HasQuit && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}
