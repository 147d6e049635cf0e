// The host's part, in Unity's place: builds the three scenes in code, runs frames from the input
// lines on standard input and prints what the screen shows after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    // The objects that the state line reads, as the scene builders made them.
    public static Image menuImage;
    public static Player player;
    public static Collectable[] items;
    public static DropZone[] zones;
    public static SpriteRenderer background;
    public static AudioSource[] instruments;
    public static Camera mainCamera;
    public static Camera secondCamera;
    public static Image fadeImage;
    public static Dog dog;

    /// <summary>
    /// Takes an optional scene name as the first argument. Every input line, even a blank one, runs
    /// at least one frame and prints exactly one state line. The loop ends when standard input
    /// closes.
    /// </summary>
    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : null);
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    // Loads the scene named, or scene 0, as opening it and pressing Play would.
    public static void Boot(string sceneName)
    {
        // The list order gives the build indices, so index 0, which a null name loads, is
        // MainMenu. Each entry pairs a scene name with the builder that creates that scene's
        // objects.
        SceneManager.buildList = new List<(string name, Action build)>
        {
            ("MainMenu", MainMenu), ("MainScene", MainScene), ("Ending", Ending)
        };
        if (sceneName == null)
            SceneManager.LoadScene(0);
        else
            SceneManager.LoadScene(sceneName);
        // This boot frame prints nothing, so the first printed state already includes the frames
        // of the first input line.
        Engine.Frame();
    }

    // A line is `[frames] [name | axis=value]...`: names are pressed on the first frame, axes held
    // for all of them.
    public static string Run(string line)
    {
        // Example: "3 Horizontal=1 PickUp" runs 3 frames with Horizontal held at 1 for all of
        // them. PickUp is seen only in the first frame, because Engine.Frame clears presses at its
        // end.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        // A first word that is an integer is taken as the frame count. A count of 0 or less runs
        // no frame, so that line's presses stay pending until the first frame of a later line.
        if (words.Count > 0 && int.TryParse(words[0], out int count))
        {
            frames = count;
            words.RemoveAt(0);
        }
        // Only the first two parts of a split word are used, so "a=b=c" sets a to b. A value that
        // float.Parse cannot read throws, and nothing here catches it.
        var axes = words.Where(w => w.Contains('=')).Select(w => w.Split('=')).ToList();
        foreach (var axis in axes)
            Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
        foreach (var name in words.Where(w => !w.Contains('=')))
            Input.Press(name);
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        // Held axes drop back to 0 after the line, so an axis acts only on the line that names it
        // and the next line coasts.
        foreach (var axis in axes)
            Input.SetAxis(axis[0], 0);
        return State();
    }

    private static string State()
    {
        // Any scene other than MainMenu and Ending is reported with the MainScene fields.
        string scene = SceneManager.GetActiveScene().name;
        if (scene == "MainMenu")
            return $"MainMenu image={F(menuImage.color.a)}";
        if (scene == "Ending")
            return $"Ending dog=({F(dog.transform.position.x)},{F(dog.transform.position.y)})" +
                $" back={Alpha(dog.dogBack)} heart={Alpha(dog.heart)} walk={Alpha(dog.dogWalk)} black={Alpha(dog.black)}";
        // An item counts as held while its parent is the player's slot; when no item is, the line
        // shows "nothing".
        var held = items.FirstOrDefault(i => i.transform.parent == player.collectableSlot);
        var screen = Camera.screen;
        return $"MainScene player=({F(player.transform.position.x)},{F(player.transform.position.y)})" +
            $" holding={held?.itemName ?? "nothing"} collected={player.numItemsCollected}" +
            $" background={F(background.color.a)} playing={instruments.Count(s => !s.mute)}/{instruments.Length}" +
            $" camera={(mainCamera.enabled ? mainCamera : secondCamera).gameObject.name} fade={F(fadeImage.color.a)}" +
            $" screen=({F(screen.r)},{F(screen.g)},{F(screen.b)},{F(screen.a)})";
    }

    /// <summary>
    /// Always two decimals with a dot, whatever the culture: 1 gives "1.00" and 0.5 gives "0.50".
    /// </summary>
    private static string F(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);

    /// <summary>
    /// Needs a SpriteRenderer on the object; every object the Ending state passes here was made by
    /// Sprite, which adds one.
    /// </summary>
    private static string Alpha(GameObject sprite) => F(sprite.GetComponent<SpriteRenderer>().color.a);

    /// <summary>
    /// The position is set before the parent, and the parent setter keeps the world position, so x
    /// and y are world coordinates. Example: the slot made at (0, 0.6) under a player at the origin
    /// keeps an offset of 0.6 and follows the player.
    /// </summary>
    private static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector2(x, y);
        made.transform.parent = parent;
        return made;
    }

    /// <summary>
    /// Always white, so only the alpha varies; an alpha of 0 makes the sprite start invisible.
    /// </summary>
    private static GameObject Sprite(string name, float x, float y, float alpha, Transform parent = null)
    {
        var sprite = Make(name, x, y, parent);
        sprite.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        return sprite;
    }

    public static void MainMenu()
    {
        menuImage = Make("Black", 0, 0).AddComponent<Image>();
        menuImage.color = new Color(0, 0, 0, 0);
        Make("Menu", 0, 0).AddComponent<MainMenu>().image = menuImage;
    }

    public static void MainScene()
    {
        var body = Make("Player", 0, 0);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<CircleCollider2D>().radius = 0.5f;
        var controller = body.AddComponent<PlayerController>();
        controller.horizontalInputAxis = "Horizontal";
        controller.verticalInputAxis = "Vertical";
        // The tests expect a ramp of 5 / 0.5 = 10 per second, which is 0.2 per 0.02 s frame, and
        // braking of 5 / 0.25 = 20 per second, which is 0.4 per frame.
        controller.horizontalVelocityMax = controller.verticalVelocityMax = 5;
        controller.horizontalAccelerationTime = controller.verticalAccelerationTime = 0.5f;
        controller.horizontalDecelerationTime = controller.verticalDecelerationTime = 0.25f;
        player = body.AddComponent<Player>();
        player.collectableSlot = Make("Slot", 0, 0.6f, body.transform).transform;
        player.pickupRange = 1;

        background = Sprite("Background", 0, 0, 1).GetComponent<SpriteRenderer>();
        var fade = background.gameObject.AddComponent<Fade>();
        fade.player = player;

        string[] names = { "Guitar", "Drum" };
        items = new Collectable[names.Length];
        zones = new DropZone[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // The Guitar goes right at x = 2 and the Drum left at x = -2, each with its drop zone
            // 4 units above it.
            float x = i == 0 ? 2 : -2;
            var item = Sprite(names[i], x, 0, 1);
            // This is 8 in the stub's layer table; this layer is what an OverlapCircle mask
            // selects.
            item.layer = LayerMask.NameToLayer("Collectables");
            item.AddComponent<Rigidbody2D>();
            item.AddComponent<CircleCollider2D>().radius = 0.3f;
            items[i] = item.AddComponent<Collectable>();
            items[i].itemName = names[i];
            items[i].id = i;

            // The zone's trigger has no Rigidbody2D, so Physics2D.Step pairs it only with
            // colliders that have a body: the player, or an item whose body is simulated.
            var zone = Make(names[i] + "Zone", x, 4);
            var trigger = zone.AddComponent<CircleCollider2D>();
            trigger.radius = 1;
            trigger.isTrigger = true;
            zones[i] = zone.AddComponent<DropZone>();
            zones[i].targetName = names[i];
            // The target sprite is made at the zone's own position, so its offset from the zone is
            // zero.
            zones[i].targetSprite = Sprite(names[i] + "Target", x, 4, 1, zone.transform);
            zones[i].player = player;
            zones[i].fade = fade;
        }

        var song = Make("HomeSong", 0, 0);
        song.AddComponent<HomeSong>().player = player;
        // The song object has no AudioSource of its own, so instruments holds exactly these five,
        // in creation order, while they stay active.
        for (int i = 0; i < 5; i++)
            Make("Instrument" + i, 0, 0, song.transform).AddComponent<AudioSource>();
        instruments = song.GetComponentsInChildren<AudioSource>();

        var mainView = Make("Main", 0, 0);
        // Make leaves z at 0, so the camera's z of -10 is set here; the camera test relies on this
        // (0, 0, -10) offset from the player.
        mainView.transform.position = new Vector3(0, 0, -10);
        mainCamera = mainView.AddComponent<Camera>();
        mainCamera.backgroundColor = new Color(0.2f, 0.4f, 0.8f, 1);
        mainView.AddComponent<CameraController>().player = body;
        // Only the main camera gets this grey material. The tests expect its screen to be the
        // background scaled by this grey, while the second camera's screen is its plain
        // background.
        mainView.AddComponent<SimpleBlit>().TransitionMaterial = new Material { color = new Color(0.5f, 0.5f, 0.5f, 1) };

        // The destination and the second camera sit 30 units to the right, away from everything
        // else; the second camera starts disabled.
        var destination = Make("Destination", 30, 0);
        var secondView = Make("Second", 30, 0);
        secondView.transform.position = new Vector3(30, 0, -10);
        secondCamera = secondView.AddComponent<Camera>();
        secondCamera.backgroundColor = new Color(0.1f, 0.6f, 0.2f, 1);
        secondCamera.enabled = false;

        fadeImage = Make("ScreenFade", 0, 0).AddComponent<Image>();
        fadeImage.color = new Color(0, 0, 0, 0);
        // The portal's collider is solid and has no body. Contact starts once the player's circle
        // of radius 0.5 comes within 1 of (0, -4), which near x = 0 means below y = -3.
        var portal = Make("Teleporter", 0, -4);
        portal.AddComponent<CircleCollider2D>().radius = 0.5f;
        var teleporter = portal.AddComponent<Teleporter>();
        teleporter.destintation = destination.transform;
        teleporter.image = fadeImage;
        var cameraSwitch = portal.AddComponent<CameraSwitchScript>();
        cameraSwitch.camera1 = mainCamera;
        cameraSwitch.camera2 = secondCamera;
    }

    public static void Ending()
    {
        // The figure is a plain sprite with no behaviour. The dog starts 8 units to its right, so
        // at speed 2 it covers 4 units in 2 s, which is 100 frames.
        var figure = Sprite("Player", 0, 0, 1);
        dog = Sprite("Dog", 8, 0, 1).AddComponent<Dog>();
        dog.player = figure;
        dog.speed = 2;
        dog.dogBack = Sprite("DogBack", 8, 0, 1, dog.transform);
        // The heart, walking dog and black sprites start hidden with alpha 0; only DogBack, the
        // dog's child, starts visible.
        dog.heart = Sprite("Heart", 1.5f, 1, 0);
        dog.dogWalk = Sprite("DogWalk", 2, 0.2f, 0);
        dog.black = Sprite("Black", 0, 0, 0);
        Make("BackToMain", 0, 0).AddComponent<BackToMain>();
    }
}
