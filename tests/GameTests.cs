// The game's scripts played through the Unity stand-in, in the scenes the example builds: one test a job of the
// game, then the rules and branches the jobs rest on. Frames are multiples of 0.25 s, so times are exact.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new instance, so the constructor runs before every test. SceneManager keeps its
/// object list in a static field, so tests must not run at the same time, which is why parallel
/// runs are turned off for the assembly.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Deleting every PlayerPrefs key means a test only sees a saved guanka value when it sets one
    /// itself, as the level-select and progress tests do.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// These look up by name on every access, so after a Load they return the new scene's objects.
    /// LoadScene clears the object list, so a reference kept from before would point at an object
    /// that is no longer in the scene.
    /// </summary>
    static Sheji Sheji => GameObject.Find("Main Camera").GetComponent<Sheji>();
    static Transform Camera => GameObject.Find("Main Camera").transform;
    /// <summary>
    /// Shots fired by the player carry the xueqiu1 tag, so this counts the live snowballs.
    /// Snowballs[0] is the oldest one still present.
    /// </summary>
    static GameObject[] Snowballs => GameObject.FindGameObjectsWithTag("xueqiu1");

    /// <summary>
    /// LoadScene raises sceneLoaded, where the host builds the scene. The extra 0.5 s of frames
    /// lets the new scene's scripts run before the test reads any text or counter.
    /// </summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame(0.5f);
    }

    /// <summary>
    /// The key stays down for the whole span, so per-frame movement adds up over it. For example,
    /// holding D for 1 s in level1 moves the camera 5 units along x.
    /// </summary>
    static void Hold(KeyCode key, float seconds)
    {
        Host.Press(key);
        Host.Frame(seconds);
        Host.Release(key);
    }

    /// <summary>
    /// Pointer down and up run the button's EventTrigger entries, so the action continues for as
    /// long as the button is held. Pressing Button_left for 0.5 s takes x from 5 to 2.5.
    /// </summary>
    static void Press(string button, float seconds)
    {
        Host.PointerDown(Scenes.Ui(button));
        Host.Frame(seconds);
        Host.PointerUp(Scenes.Ui(button));
    }

    /// <summary>
    /// This is a bare tagged object with a Collider, used as the other party in Scenes.Hit. Its tag
    /// decides the branch taken: xueqiu0, xueqiu1 or xueqiu2.
    /// </summary>
    static GameObject Ball(string tag)
    {
        GameObject ball = new GameObject("ball");
        ball.tag = tag;
        ball.AddComponent<Collider>();
        return ball;
    }

    //degrees an object is turned about z, from its up
    static float Turned(string name)
    {
        // After a turn of θ about z, the up vector becomes (-sin θ, cos θ), so Atan2(-x, y) gives
        // θ back within (-180, 180]. For example, 25° gives up = (-0.423, 0.906), which returns
        // 25. Differences between two readings only hold while neither reading crosses ±180.
        Vector3 up = GameObject.Find(name).transform.TransformDirection(Vector3.up);
        return MathF.Atan2(-up.x, up.y) * 180 / MathF.PI;
    }

    static float Sin(float degrees) => MathF.Sin(degrees * MathF.PI / 180);

    /// <summary>
    /// With progress 3, levels up to 3 show red and level 4 shows black. Clicking a closed level
    /// leaves the guanka scene active, and opening the scene does not change the saved value.
    /// </summary>
    [Fact]
    public void LevelSelectColoursOpenLevelsRedAndLoadsOnlyThose()
    {
        PlayerPrefs.SetInt("guanka", 3);
        Load("guanka");
        Assert.Equal(Color.red, GameObject.Find("Button3").transform.Find("Text").GetComponent<Text>().color);
        Assert.Equal(Color.black, GameObject.Find("Button4").transform.Find("Text").GetComponent<Text>().color);
        Assert.Equal(3, PlayerPrefs.GetInt("guanka"));
        Scenes.Click("Button4");
        Assert.Equal("guanka", SceneManager.GetActiveScene().name);
        Scenes.Click("Button3");
        Assert.Equal("level3", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Starting a level with no saved progress stores its number. Loading a later level (level4)
    /// raises the stored value.
    /// </summary>
    [Fact]
    public void LevelStartRecordsProgressAndShowsTheLevel()
    {
        Load("level1");
        Assert.Equal(1, PlayerPrefs.GetInt("guanka"));
        Assert.Equal("第1关", Scenes.Text("Text_guanka").text);
        Assert.Equal("雪球数：3", Scenes.Text("Text_sdshu").text);
        Assert.Equal(2, Sheji.cubenum);
        Assert.False(Scenes.Text("Text_successful").enabled);
        Assert.False(Scenes.Ui("Button_continue").activeSelf);
        Load("level4");
        Assert.Equal(4, PlayerPrefs.GetInt("guanka"));
    }

    /// <summary>
    /// Loading level 2 while progress is already 5 leaves it at 5, so loading a lower level does
    /// not lower the saved progress.
    /// </summary>
    [Fact]
    public void LevelBelowTheProgressLeavesIt()
    {
        PlayerPrefs.SetInt("guanka", 5);
        Load("level2");
        Assert.Equal(5, PlayerPrefs.GetInt("guanka"));
    }

    /// <summary>
    /// The camera moves at 5 units/s in both directions, since D for 1 s puts x at 5 and left for
    /// 0.5 s brings it back to 2.5. The frame after release checks that movement stops once the
    /// pointer is up. W for 1 s tilts the view 25° upward.
    /// </summary>
    [Fact]
    public void AimMovesAndTiltsTheCamera()
    {
        Load("level1");
        Hold(KeyCode.D, 1);
        Assert.Equal(5, Camera.position.x, 0.001f);
        Press("Button_left", 0.5f);
        Host.Frame(0.5f);
        Assert.Equal(new Vector3(2.5f, 1, -10).ToString(), Camera.position.ToString());
        Hold(KeyCode.W, 1);
        Assert.Equal(Sin(25), Camera.TransformDirection(Vector3.forward).y, 0.001f);
    }

    /// <summary>
    /// In vspeed mode, holding down for 1 s tilts the view 5° down. After switching back, S for 1 s
    /// adds 25°, for a total of -30°.
    /// </summary>
    [Fact]
    public void VspeedSwitchesTheTiltTo5DegreesAndBack()
    {
        Load("level1");
        Scenes.Click("Button_vspeed");
        Press("Button_down", 1);
        Assert.Equal(-Sin(5), Camera.TransformDirection(Vector3.forward).y, 0.001f);
        Scenes.Click("Button_vspeed");
        Hold(KeyCode.S, 1);
        Assert.Equal(-Sin(30), Camera.TransformDirection(Vector3.forward).y, 0.001f);
    }

    /// <summary>
    /// The ball starts at the camera's z of -10 and travels at 1111 × 0.02 = 22.22 units/s. After
    /// 0.5 s, z = -10 + 11.11 = 1.11. Button_go fires a second ball, and 2.5 s later the first ball
    /// has been removed while the second remains, leaving one snowball in the count.
    /// </summary>
    [Fact]
    public void FireLaunchesASnowballThatIsGoneAfter3Seconds()
    {
        Load("level1");
        Hold(KeyCode.Space, 0.5f);
        Assert.Equal(new[] { Sheji.m_shootclip }, Camera.GetComponent<AudioSource>().oneShots);
        Assert.Equal(-10 + 1111 * 0.02f * 0.5f, Snowballs[0].transform.position.z, 0.001f);
        Assert.Equal("雪球数：2", Scenes.Text("Text_sdshu").text);
        Scenes.Click("Button_go");
        Host.Frame(0.5f);
        Assert.Equal(2, Snowballs.Length);
        Host.Frame(2.5f);
        Assert.Single(Snowballs);
        Assert.Equal("雪球数：1", Scenes.Text("Text_sdshu").text);
    }

    /// <summary>
    /// Firing with zero snowballs shows the out-of-snowballs message. Once both cubes are knocked
    /// off, firing with one snowball left launches nothing and uses nothing. With zero left after
    /// winning, the win message is shown rather than the out-of-snowballs one.
    /// </summary>
    [Fact]
    public void FiringWithNoneLeftOrAfterPassingLaunchesNothing()
    {
        Load("level1");
        Sheji.sdshu = 0;
        Hold(KeyCode.Space, 0.5f);
        Assert.True(Scenes.Text("Text_successful").enabled);
        Assert.Equal("你没雪球了！", Scenes.Text("Text_successful").text);
        Sheji.sdshu = 1;
        Scenes.Knock("Cube1");
        Scenes.Knock("Cube2");
        Host.Frame(0.5f);
        Hold(KeyCode.Space, 0.5f);
        Assert.Equal(1, Sheji.sdshu);
        Assert.Empty(Snowballs);
        Sheji.sdshu = 0;
        Hold(KeyCode.Space, 0.5f);
        Assert.Equal("恭喜过关，你真棒！", Scenes.Text("Text_successful").text);
    }

    /// <summary>
    /// Muting stops the Plane's music and silences shots, but a ball is still launched. A second
    /// click restarts the music and lets the next shot play its clip.
    /// </summary>
    [Fact]
    public void AudioButtonStopsTheMusicAndMutesShotsUntilClickedAgain()
    {
        Load("level1");
        Scenes.Click("Button_audio");
        Hold(KeyCode.Space, 0.5f);
        Assert.False(GameObject.Find("Plane").GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Camera.GetComponent<AudioSource>().oneShots);
        Assert.Single(Snowballs);
        Scenes.Click("Button_audio");
        Hold(KeyCode.Space, 0.5f);
        Assert.True(GameObject.Find("Plane").GetComponent<AudioSource>().isPlaying);
        Assert.Single(Camera.GetComponent<AudioSource>().oneShots);
    }

    /// <summary>
    /// Each cube that falls off lowers the counter and removes that cube. The win flag only turns
    /// to 1 after two frames have passed since the last cube fell.
    /// </summary>
    [Fact]
    public void CubesFallingOffCountDownToAWin()
    {
        Load("level1");
        Assert.Equal("目标数：2", Scenes.Text("Text_syshu").text);
        Scenes.Knock("Cube2");
        Host.Frame(0.5f);
        Assert.Equal("物体数：1", Scenes.Text("Text_syshu").text);
        Assert.Null(GameObject.Find("Cube2"));
        Assert.Equal(0, Sheji.succseccful);
        Scenes.Knock("Cube1");
        Host.Frame(0.5f);
        Host.Frame(0.5f);
        Assert.Equal(1, Sheji.succseccful);
        Assert.True(Scenes.Text("Text_successful").enabled);
        Assert.Equal("恭喜过关，你真棒！", Scenes.Text("Text_successful").text);
    }

    /// <summary>
    /// Clicking Next first makes the hint text visible, and the bonus hit then hides it while
    /// adding 2 snowballs (3 → 5). The Rocket and the ball are removed. The text clone is checked
    /// at (0, 1.1, 3) against the ball at (0, 1, 5), is still present after 2 s, and is gone after
    /// 2.5 s.
    /// </summary>
    [Fact]
    public void BonusSnowballAddsSnowballsAndARisingTextThatGoes()
    {
        Load("level1");
        Scenes.Click("Button_next");
        GameObject ball = Ball("xueqiu2");
        ball.transform.position = new Vector3(0, 1, 5);
        Scenes.Hit("Rocket", ball);
        Assert.Equal("雪球数：5", Scenes.Text("Text_sdshu").text);
        Assert.False(Scenes.Text("Text_successful").enabled);
        Host.Frame(0.5f);
        Assert.Null(GameObject.Find("Rocket"));
        Assert.Null(GameObject.Find("ball"));
        Transform text = GameObject.Find("xueqiu_text2(Clone)").transform;
        Assert.Equal(new Vector3(0, 1.1f, 3).ToString(), text.position.ToString());
        Host.Frame(1.5f);
        Assert.Equal(new[] { Sheji.m_xueqiuclip }, Camera.GetComponent<AudioSource>().oneShots);
        Assert.NotNull(GameObject.Find("xueqiu_text2(Clone)"));
        Host.Frame(0.5f);
        Assert.Null(GameObject.Find("xueqiu_text2(Clone)"));
    }

    /// <summary>
    /// xueqiu0 adds no snowballs but still spawns its text, while xueqiu1 adds one. Rocketscence
    /// stays in the scene, unlike Rocket, and the ball is removed either way.
    /// </summary>
    [Fact]
    public void RocketscenceStaysAndXueqiu0AddsNone()
    {
        Load("level1");
        Scenes.Hit("Rocketscence", Ball("xueqiu0"));
        Host.Frame(0.5f);
        Assert.Equal(3, Sheji.sdshu);
        Assert.NotNull(GameObject.Find("xueqiu_text0(Clone)"));
        Scenes.Hit("Rocketscence", Ball("xueqiu1"));
        Host.Frame(0.5f);
        Assert.Equal("雪球数：4", Scenes.Text("Text_sdshu").text);
        Assert.NotNull(GameObject.Find("Rocketscence"));
        Assert.Null(GameObject.Find("ball"));
    }

    /// <summary>
    /// Next before passing shows the hint and the continue button, and Continue hides both. Try
    /// reloads the level, so the count returns to 3 after one shot, and All returns to level
    /// select.
    /// </summary>
    [Fact]
    public void LevelButtonsGateNextAndLoadScenes()
    {
        Load("level1");
        Scenes.Click("Button_next");
        Assert.Equal("提示:必须先通过本关哦", Scenes.Text("Text_successful").text);
        Assert.True(Scenes.Ui("Button_continue").activeSelf);
        Scenes.Click("Button_continue");
        Assert.False(Scenes.Text("Text_successful").enabled);
        Assert.False(Scenes.Ui("Button_continue").activeSelf);
        Hold(KeyCode.Space, 0.5f);
        Scenes.Click("Button_try");
        Host.Frame(0.5f);
        Assert.Equal("雪球数：3", Scenes.Text("Text_sdshu").text);
        Scenes.Click("Button_all");
        Assert.Equal("guanka", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// After a win, Next loads level2 within a frame and stores progress 2. Once progress is 2,
    /// Next in level1 loads level2 at once, without a win.
    /// </summary>
    [Fact]
    public void NextLoadsAfterWinningOrWhenTheNextLevelIsOpen()
    {
        Load("level1");
        Scenes.Knock("Cube1");
        Scenes.Knock("Cube2");
        Host.Frame(0.5f);
        Scenes.Click("Button_next");
        Host.Frame(0.5f);
        Assert.Equal("level2", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerPrefs.GetInt("guanka"));
        Load("level1");
        Scenes.Click("Button_next");
        Assert.Equal("level2", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Over 0.5 s, Hmove_ab moves +0.05 in x (0.1/s) and Vmove moves -0.01 in y (0.02/s). The
    /// rotators turn at 50°/s: Rotation and Rotation_pub one way, Rotationend the other.
    /// </summary>
    [Fact]
    public void ObstaclesMoveAndSpinAtTheirSpeeds()
    {
        Load("level1");
        float x = GameObject.Find("Hmove_ab").transform.position.x;
        float y = GameObject.Find("Vmove").transform.position.y;
        float[] turned = { Turned("Rotation"), Turned("Rotationend"), Turned("Rotation_pub") };
        Host.Frame(0.5f);
        Assert.Equal(x + 0.05f, GameObject.Find("Hmove_ab").transform.position.x, 0.001f);
        Assert.Equal(y - 0.01f, GameObject.Find("Vmove").transform.position.y, 0.001f);
        Assert.Equal(turned[0] + 25, Turned("Rotation"), 0.01f);
        Assert.Equal(turned[1] - 25, Turned("Rotationend"), 0.01f);
        Assert.Equal(turned[2] + 25, Turned("Rotation_pub"), 0.01f);
    }

    /// <summary>
    /// trigger_a reverses Hmove_ab and Rotation_pub, and trigger_b sends them forward again.
    /// Because both spans are 0.5 s, the position and angle return to their starting readings.
    /// Hitting trigger stops Vmove, so its y stays exactly the same.
    /// </summary>
    [Fact]
    public void ObstaclesTurnBackAtTriggerAForwardAtTriggerBAndStopAtTrigger()
    {
        Load("level1");
        Scenes.Hit("Hmove_ab", GameObject.Find("trigger_a"));
        Scenes.Hit("Rotation_pub", GameObject.Find("trigger_a"));
        Scenes.Hit("Vmove", GameObject.Find("trigger"));
        float x = GameObject.Find("Hmove_ab").transform.position.x;
        float y = GameObject.Find("Vmove").transform.position.y;
        float turned = Turned("Rotation_pub");
        Host.Frame(0.5f);
        Assert.Equal(x - 0.05f, GameObject.Find("Hmove_ab").transform.position.x, 0.001f);
        Assert.Equal(turned - 25, Turned("Rotation_pub"), 0.01f);
        Assert.Equal(y, GameObject.Find("Vmove").transform.position.y);
        Scenes.Hit("Hmove_ab", GameObject.Find("trigger_b"));
        Scenes.Hit("Rotation_pub", GameObject.Find("trigger_b"));
        Host.Frame(0.5f);
        Assert.Equal(x, GameObject.Find("Hmove_ab").transform.position.x, 0.001f);
        Assert.Equal(turned, Turned("Rotation_pub"), 0.01f);
    }

    /// <summary>
    /// Here A turns the camera instead of sliding it, 50° in 0.5 s. Button_up then walks it 5 units
    /// along the new heading (-sin 50°, 0, cos 50°), and cos 50° equals sin 40°, which gives the
    /// expected position.
    /// </summary>
    [Fact]
    public void EndSceneRecordsProgressTogglesItsTextTurnsAndWalks()
    {
        Load("level51");
        Assert.Equal(51, PlayerPrefs.GetInt("guanka"));
        Scenes.Click("Button_continue");
        Assert.False(Scenes.Text("Text_guanka").enabled);
        Scenes.Click("Button_continue");
        Assert.True(Scenes.Text("Text_guanka").enabled);
        Scenes.Click("Button_audio");
        Assert.False(GameObject.Find("Plane").GetComponent<AudioSource>().isPlaying);
        Scenes.Click("Button_audio");
        Assert.True(GameObject.Find("Plane").GetComponent<AudioSource>().isPlaying);
        Hold(KeyCode.A, 0.5f);
        Press("Button_up", 1);
        Assert.Equal(new Vector3(-5 * Sin(50), 1, -10 + 5 * Sin(40)).ToString(), Camera.position.ToString());
        Scenes.Click("Button_all");
        Assert.Equal("guanka", SceneManager.GetActiveScene().name);
    }
}
