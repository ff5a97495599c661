/*
 * Drives whole scenes frame by frame through Host and checks positions, overlays, texts and sounds
 * against walks traced over the level's layout. Load builds a scene, runs one frame so that every
 * script gets Start, and returns the player. Play holds one key set for a count of frames; each
 * frame is 0.02 s of game time, so a walk covers 0.16 per frame. Time, the object list and the
 * held keys are static and shared, so the tests run one at a time and each Load starts from a
 * fresh scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene through the example's builders and plays it as a player would.
public class JobTests
{
    static JobTests() => Scenes.Register();

    static GameObject Load(string scene = "LevelBlockout")
    {
        // The death and menu tests leave timeScale at 0, and then every frame's deltaTime is 0 and
        // nothing moves.
        Time.timeScale = 1;
        SceneManager.Load(scene);
        // This first frame sends Start to every script; Find gives null for MainMenu, which has no
        // Player.
        Play(1);
        return GameObject.Find("Player");
    }

    static void Play(int frames, params KeyCode[] keys)
    {
        // Replaces every held key; a key held in two calls in a row is not pressed again, since
        // GetKeyDown compares with the previous frame.
        Host.Hold(keys);
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
        }
    }

    static void At(float x, float z, GameObject player)
    {
        // Precision 2 rounds to two decimals, which absorbs the float drift of summing 0.16 steps.
        Assert.Equal(x, player.transform.position.x, 2);
        Assert.Equal(z, player.transform.position.z, 2);
    }

    // The overlay's alpha out of 255: twice the health lost.
    static int Alpha(RawImage overlay) => (int)Math.Round(overlay.color.a * 255);

    /// <summary>
    /// Both scenes build a Menu object, so this also works in LevelBlockout.
    /// </summary>
    static MenuButtons Menu() => GameObject.Find("Menu").GetComponent<MenuButtons>();

    [Fact]
    public void MenuButtonsLoadTheScenesRestartTimeAndQuit()
    {
        Load("MainMenu");
        var log = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(log);
        // Debug.Log writes to standard error, so the log is caught by swapping it for this frame.
        Play(1);
        Console.SetError(stderr);
        Assert.Contains("MainMenu", log.ToString());
        // Set to 0 so the next asserts show that starting the game puts it back to 1.
        Time.timeScale = 0;
        var menu = Menu();
        menu.PlayGame();
        // The level is only active after the second frame: a scene asked for loads as a later
        // frame starts, so this frame still shows the menu's loading text.
        Play(1);
        Assert.Equal("Loading...", menu.loadingtext.text);
        Play(1);
        Assert.Equal("LevelBlockout", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Menu().ToMainMenu();
        Play(2);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        bool quit = false;
        Application.quitting += () => quit = true;
        // Quitting is raised within the call, so the flag is already set.
        Menu().ExitGame();
        Assert.True(quit);
    }

    [Fact]
    public void KeysMoveTurnDashAndRunThePlayer()
    {
        var player = Load();
        // 10 frames at 0.16 take the player 1.6 east, turned 90 degrees about the up axis.
        Play(10, KeyCode.D);
        At(1.6f, 0, player);
        Assert.Equal(Quaternion.AngleAxis(90, Vector3.up), player.transform.rotation);
        Assert.True(player.GetComponent<Animator>().GetBool("IsMoving"));
        // Up and left together give 0.08 on each axis per frame: from (1.6, 0) to (0.8, 0.8),
        // facing -45 degrees.
        Play(10, KeyCode.UpArrow, KeyCode.LeftArrow);
        At(0.8f, 0.8f, player);
        Assert.Equal(Quaternion.AngleAxis(-45, Vector3.up), player.transform.rotation);
        // Two walking frames give -0.32 and the dash adds -8: 0.8 - 8.32 = -7.52.
        Play(2, KeyCode.Space, KeyCode.S);
        At(0.8f, -7.52f, player);
        // Shift doubles the step to 0.32 per frame: -3.2 over 10 frames, from 0.8 to -2.4.
        Play(10, KeyCode.LeftShift, KeyCode.A);
        At(-2.4f, -7.52f, player);
        Play(1);
        Assert.False(player.GetComponent<Animator>().GetBool("IsMoving"));
    }

    [Fact]
    public void DashWaitsForItsCooldown()
    {
        var player = Load();
        // Pressed in a frame with no physics step, the dash comes with the next step.
        Host.Hold(KeyCode.Space, KeyCode.D);
        Host.Frame(0);
        // One walking step of 0.16 plus the dash's 8 gives 8.16.
        Play(1, KeyCode.Space, KeyCode.D);
        At(8.16f, 0, player);
        // Releasing every key for a frame makes the next Space a new press.
        Play(1);
        Play(2, KeyCode.Space, KeyCode.D);
        // Still cooling down, so only the walk: 8.16 + 2 × 0.16 = 8.48.
        At(8.48f, 0, player);
        Play(35);
        Play(2, KeyCode.Space, KeyCode.D);
        // After 35 idle frames the dash works again: 8.48 + 0.32 + 8 = 16.8.
        At(16.8f, 0, player);
    }

    [Fact]
    public void CameraFollowsAboveAndBehindAndStaysWithoutTarget()
    {
        var player = Load();
        var camera = GameObject.Find("Camera").transform;
        Play(100, KeyCode.D);
        // 100 frames of walking reach x 16; 100 idle frames let the camera catch up to within two
        // decimals.
        Play(100);
        Assert.Equal(player.transform.position.x, camera.position.x, 2);
        Assert.True(camera.position.y > 10 && camera.position.z < -5);
        camera.GetComponent<CameraFollow>().target = null;
        var stayed = camera.position;
        Play(10, KeyCode.D);
        Assert.Equal(stayed, camera.position);
    }

    [Fact]
    public void SunReachesThePlayerOutsideTheShadeOnly()
    {
        var player = Load();
        // 70 frames reach x 11.2, in the sunny half of the Hot zone; 140 reach 22.4, under the
        // roof.
        Play(70, KeyCode.D);
        Assert.True(HotRaycast.isInHot);
        Play(70, KeyCode.D);
        Assert.False(HotRaycast.isInHot);
        Assert.Equal(player.transform.position.x, GameObject.Find("HotRaycast").transform.position.x);
    }

    [Fact]
    public void HeatHurtsInTheSunWithTheDamageSoundAndStopsOnLeaving()
    {
        var player = Load();
        var state = player.GetComponent<PlayerState>();
        var sun = player.GetComponent<boxTrigger>().sun;
        // At x 9.92 the player's box, half width 0.5, reaches past the Hot zone's edge at x 10.
        Play(62, KeyCode.D);
        Assert.False(player.GetComponent<AudioSource>().isPlaying);
        Play(160);
        Assert.Equal(2.5f, sun.intensity);
        Assert.Equal(20, Alpha(state.hotImage));
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        // 62 frames west bring the player back to x 0, out of the zone.
        Play(62, KeyCode.A);
        Play(300);
        Assert.Equal(1f, sun.intensity);
        Assert.Equal(0, Alpha(state.hotImage));
    }

    [Fact]
    public void ShadeSparesThePlayerTheHeat()
    {
        var player = Load();
        Play(140, KeyCode.D);
        Play(300);
        Assert.Equal(0, Alpha(player.GetComponent<PlayerState>().hotImage));
    }

    [Fact]
    public void ColdDimsTheSunAndHurtsOutsideTheVent()
    {
        var player = Load();
        var state = player.GetComponent<PlayerState>();
        var sun = player.GetComponent<boxTrigger>().sun;
        // At x -9.92 the player just reaches the Cold zone, whose edge is at x -10.
        Play(62, KeyCode.A);
        Play(160);
        Assert.Equal((0.5f, Color.blue), (sun.intensity, sun.color));
        Assert.Equal(20, Alpha(state.coldImage));
        Assert.Equal((0.4f, 0.6f, 1f), (state.coldImage.color.r, state.coldImage.color.g, state.coldImage.color.b));
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        // 55 more frames reach x -18.72, inside the Vent box, which spans x -22 to -18.
        Play(55, KeyCode.A);
        Play(400);
        Assert.Equal(0, Alpha(state.coldImage));
        // 130 frames east reach x 2.08, out of the Cold zone.
        Play(130, KeyCode.D);
        Assert.Equal((1f, Color.white), (sun.intensity, sun.color));
    }

    [Fact]
    public void PitCostsTwentyAndReturnsToTheLastSafePlace()
    {
        var player = Load();
        Play(10, KeyCode.D);
        Play(260);
        // 54 frames north reach z 8.64, where the player's box meets the Pit's, which starts at z
        // 9.
        Play(54, KeyCode.W);
        At(1.6f, 0, player);
        Assert.Equal(40, Alpha(player.GetComponent<PlayerState>().hotImage));
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TutorialTextsShowWhileThePlayerIsInside()
    {
        var hazards = Load().GetComponent<boxTrigger>();
        Play(1);
        Assert.True(hazards.text1.activeSelf);
        // At x 6.4 the player has left Text1, whose edge is at x 3, and entered Text2, which
        // starts at x 6.
        Play(40, KeyCode.D);
        Assert.False(hazards.text1.activeSelf);
        Assert.True(hazards.text2.activeSelf);
    }

    [Fact]
    public void StayingInTheSunKillsAndStopsTime()
    {
        var state = Load().GetComponent<PlayerState>();
        Play(62, KeyCode.D);
        // With timeScale 0 the later frames change nothing until Load resets it.
        Play(1600);
        Assert.True(state.endText.activeSelf);
        Assert.Equal(180, Alpha(state.hotImage));
        Assert.Equal(Color.black, state.darkImage.color);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ThreeArtifactsPlacedOneAtATimeWinWithTheMenuMusic()
    {
        var player = Load();
        var pickup = player.GetComponent<Pickup>();
        var state = player.GetComponent<PlayerState>();
        var music = pickup.menuMusic.GetComponent<AudioSource>();
        // 28 frames north reach z 4.48, on the Start artifact; 50 south reach z -3.52, on the
        // Generator box.
        Play(28, KeyCode.W);
        Play(50, KeyCode.S);
        Assert.Equal(1, pickup.artifactCounter);
        Assert.False(music.mute);
        Play(22, KeyCode.W);
        // 94 frames east reach x 15.04, on the Hot artifact; the walk back and 22 frames south end
        // on the Generator again.
        Play(94, KeyCode.D);
        Play(94, KeyCode.A);
        Play(22, KeyCode.S);
        Assert.Equal(2, pickup.artifactCounter);
        Play(22, KeyCode.W);
        Assert.False(state.winText.activeSelf);
        // 165 frames west reach x -26.4, on the Cold artifact.
        Play(165, KeyCode.A);
        Play(165, KeyCode.D);
        Play(22, KeyCode.S);
        Assert.True(state.winText.activeSelf);
        Assert.Equal(Color.black, state.darkImage.color);
        Play(200);
        Assert.True(music.mute);
    }

    [Fact]
    public void ASecondArtifactIsLeftLyingWhileOneIsCarried()
    {
        var pickup = Load().GetComponent<Pickup>();
        Play(28, KeyCode.W);
        Play(28, KeyCode.S);
        // Carrying the Start artifact, the player reaches x 15.04 on the Hot artifact, which stays
        // lying.
        Play(94, KeyCode.D);
        Assert.True(pickup.StartArtifactHeld.activeSelf);
        Assert.False(pickup.HotArtifactHeld.activeSelf);
        Assert.True(GameObject.Find("HotArtifact"));
    }
}
