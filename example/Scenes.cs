// Unity's part in Project Outpost's two scenes: creates their objects and wires the scripts' fields,
// as the editor's scenes and inspector do, and tells what the screen shows.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("MainMenu", Menu);
        SceneManager.Register("LevelBlockout", LevelBlockout);
    }

    static void Menu()
    {
        // The loading label starts active but empty; Screen leaves out empty texts.
        Make("Menu").AddComponent<MenuButtons>().loadingtext = Label("LoadingText", "", true);
    }

    // x runs east and z north; the player starts at the origin, in the Text1 zone. The Start artifact lies 4 north,
    // the Generator 4 south and the Pit 10 north. East, past the Text2 zone, the Hot zone runs from x 10 to 30,
    // a roof high over its eastern half (x 20 to 30) giving shade, the Hot artifact at x 15 in the sun. West, past
    // the Text3 zone, the Cold zone runs from x -30 to -10, with a Vent at x -20 and the Cold artifact at x -26.
    static void LevelBlockout()
    {
        // Player and Roof are the only solid boxes, so they are the only ones Physics.Raycast can
        // hit; every zone is a trigger.
        var player = Box("Player", 0, 0, 1, 1, "Untagged", false);
        player.AddComponent<PlayerMovement>();
        var state = player.AddComponent<PlayerState>();
        var hazards = player.AddComponent<boxTrigger>();
        var pickup = player.AddComponent<Pickup>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<damageAudio>();

        var camera = Make("Camera");
        // Starts above and behind the player: 13 up, 7 south.
        camera.transform.position = new Vector3(0, 13, -7);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>().target = player.transform;
        hazards.sun = Make("Sun").AddComponent<Light>();
        var raycaster = Make("HotRaycast");
        raycaster.transform.position = new Vector3(0, 50, 0);
        raycaster.AddComponent<HotRaycast>().character = player;

        // Box sizes are full widths: this zone spans x 10 to 30 and z -5 to 5.
        Box("Hot", 20, 0, 20, 10, "Hot");
        // Lifted to y 5, the 2-high roof spans y 4 to 6, clear of the player's y -1 to 1, yet it
        // blocks a ray from above over x 20 to 30.
        Box("Roof", 25, 0, 10, 10, "Untagged", false).transform.position = new Vector3(25, 5, 0);
        Box("Cold", -20, 0, 20, 10, "Cold");
        // The Vent, x -22 to -18, lies inside the Cold zone, so the player overlaps both at once.
        Box("Vent", -20, 0, 4, 4, "Vent");
        // A 1-wide player at x 0 touches the Pit once z passes 8.5: the half-depths add to 1.5.
        Box("Pit", 0, 10, 6, 2, "Pit");
        Box("Text1", 0, 0, 6, 6, "Text1");
        Box("Text2", 7, 0, 2, 6, "Text2");
        Box("Text3", -7, 0, 2, 6, "Text3");
        Box("Generator", 0, -4, 2, 2, "Generator");
        Box("StartArtifact", 0, 4, 1, 1, "StartArtifact");
        Box("HotArtifact", 15, 0, 1, 1, "HotArtifact");
        Box("ColdArtifact", -26, 0, 1, 1, "ColdArtifact");

        // These start inactive; Screen counts a held artifact as carried only while it is active.
        pickup.StartArtifactHeld = Make("StartArtifactHeld", false);
        pickup.HotArtifactHeld = Make("HotArtifactHeld", false);
        pickup.ColdArtifactHeld = Make("ColdArtifactHeld", false);
        pickup.StartArtifactGenerator = Make("StartArtifactGenerator", false);
        pickup.HotArtifactGenerator = Make("HotArtifactGenerator", false);
        pickup.ColdArtifactGenerator = Make("ColdArtifactGenerator", false);
        hazards.text1 = Label("Text1Tutorial", "WASD or arrows: move, Shift: run, Space: dash", false).gameObject;
        hazards.text2 = Label("Text2Tutorial", "The sun burns: keep to the shade", false).gameObject;
        hazards.text3 = Label("Text3Tutorial", "The cold bites: warm up at the vent", false).gameObject;
        state.endText = Label("EndText", "You died", false).gameObject;
        state.winText = Label("WinText", "The generator runs: you win", false).gameObject;
        state.hotImage = Overlay("HotOverlay", new Color(1, 0.4f, 0, 0));
        state.coldImage = Overlay("ColdOverlay", new Color(0.4f, 0.6f, 1, 0));
        state.darkImage = Overlay("DarkOverlay", new Color(0, 0, 0, 0));
        state.bgMusic = Make("BgMusic");
        // One object serves both scripts; its sound starts muted.
        state.menuMusic = pickup.menuMusic = Make("MenuMusic");
        state.menuMusic.AddComponent<AudioSource>().mute = true;
        state.hotSounds = Make("HotSounds", false);
        state.coldSounds = Make("ColdSounds", false);
        // The level also gets a Menu object, so its buttons can be found here too.
        Menu();
    }

    static GameObject Make(string name, bool active = true)
    {
        var made = new GameObject(name);
        made.SetActive(active);
        return made;
    }

    static GameObject Box(string name, float x, float z, float width, float depth, string tag, bool trigger = true)
    {
        var box = Make(name);
        box.tag = tag;
        box.transform.position = new Vector3(x, 0, z);
        var collider = box.AddComponent<BoxCollider>();
        collider.size = new Vector3(width, 2, depth);
        collider.isTrigger = trigger;
        return box;
    }

    static Text Label(string name, string text, bool active)
    {
        var label = Make(name, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static RawImage Overlay(string name, Color color)
    {
        var overlay = Make(name).AddComponent<RawImage>();
        overlay.color = color;
        return overlay;
    }

    // One line of what the screen shows and plays.
    public static string Screen()
    {
        var texts = UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.text).Where(t => t != "");
        var line = SceneManager.GetActiveScene().name + " | texts: " + string.Join(" / ", texts);
        var player = GameObject.Find("Player");
        // The main menu has no Player, so only the scene and texts are shown.
        if (!player)
        {
            return line;
        }
        var state = player.GetComponent<PlayerState>();
        var pickup = player.GetComponent<Pickup>();
        var sun = player.GetComponent<boxTrigger>().sun;
        var rotation = player.transform.rotation;
        var carried = new[] { pickup.StartArtifactHeld, pickup.HotArtifactHeld, pickup.ColdArtifactHeld }.FirstOrDefault(g => g.activeSelf);
        // Yaw from a turn about y alone: y = sin(θ/2) and w = cos(θ/2), so AngleAxis(90, up) gives
        // y = w = 0.7071 and 2·45 = 90 degrees.
        return line + $" | player {player.transform.position} facing {2 * System.Math.Atan2(rotation.y, rotation.w) * 180 / System.Math.PI:F0}"
            + $" | camera {GameObject.Find("Camera").transform.position} | sun {sun.intensity} {sun.color}"
            + $" | overlays hot {state.hotImage.color.a:F2} cold {state.coldImage.color.a:F2} dark {state.darkImage.color.a:F2}"
            + $" | carrying {(carried ? carried.name : "nothing")} | generator {pickup.artifactCounter}"
            + $" | menu music {(pickup.menuMusic.GetComponent<AudioSource>().mute ? "off" : "on")}"
            + $" | damage sound {(player.GetComponent<AudioSource>().isPlaying ? "played" : "not yet")}";
    }
}
