// Plays the game from fresh prefs as the Unity player would, and prints after each step what the player sees.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds per simulated frame. Hold, Press and the waits turn seconds into frames by dividing
    /// by it, so 1 s is 50 frames and 0.8 s is 40.
    /// </summary>
    const float frame = 0.02f;
    /// <summary>
    /// Each key is an obstacle name joined to a trigger name, such as "Hmove_abtrigger_a". An entry
    /// stays while the pair keeps meeting, so Touch sends each meeting once. It is removed when
    /// they part or the obstacle is not found.
    /// </summary>
    static readonly HashSet<string> touches = new HashSet<string>();

    public static void Main()
    {
        // This must come before the first LoadScene, because it hooks the scene builder to
        // sceneLoaded. A scene loaded earlier would stay empty, and the Find calls in Show would
        // get null.
        Scenes.Register();
        PlayerPrefs.DeleteAll();

        //a new player has no level open: the game starts in level1
        SceneManager.LoadScene("level1");
        // Scripts get Start only inside Host.Frame, so one frame runs before the first Show to let
        // Start set the scene up.
        Frames(1);
        Show("level1 starts");
        // Click calls the button's onClick handlers at once, without running a frame, so the Show
        // that follows sees only what the handlers changed.
        Scenes.Click("Button_next");
        Show("Button_next before passing");
        Scenes.Click("Button_continue");
        Show("Button_continue");
        Hold(KeyCode.D, 1);
        Show("D held 1 s");
        Press("Button_left", 1);
        Show("Button_left held 1 s");
        Hold(KeyCode.W, 1);
        Show("W held 1 s");
        Scenes.Click("Button_vspeed");
        Press("Button_down", 1);
        Show("Button_vspeed, then Button_down held 1 s");
        Scenes.Click("Button_vspeed");
        Hold(KeyCode.S, 0.8f);
        Show("Button_vspeed again, then S held 0.8 s");

        // Dividing frame by frame gives exactly one frame. That is the only frame in which
        // GetKeyDown reports Space, since Host.Frame clears pressed keys at its end.
        Hold(KeyCode.Space, frame);
        Show("Space");
        Fly("Rocket", "xueqiu2");
        Scenes.Click("Button_go");
        Frames(1);
        Show("Button_go");
        Fly("Rocketscence", "xueqiu1");
        // 2 / 0.02 gives 100 frames.
        Frames(2 / frame);
        Show("2 s later");

        Scenes.Click("Button_audio");
        Scenes.Click("Button_go");
        Frames(1);
        Show("Button_audio, then Button_go");
        Scenes.Click("Button_audio");
        // Each pass is one frame with Space newly pressed, because Release clears only the held
        // set and the next Press marks the key pressed again. The loop ends once the camera's
        // Sheji has sdshu at 0 or below.
        while (GameObject.Find("Main Camera").GetComponent<Sheji>().sdshu > 0)
        {
            Hold(KeyCode.Space, frame);
        }
        Show("Button_audio, then Space until no snowball is left");
        Hold(KeyCode.Space, frame);
        Show("Space with none left");

        // 1 / 0.02 gives 50 frames, in which the moving obstacles run and Contacts reports what
        // they meet.
        Frames(1 / frame);
        Where("Hmove_ab", "1 s later");
        Where("Vmove", "1 s later");
        Where("Rotation", "1 s later");
        Where("Rotationend", "1 s later");
        Where("Rotation_pub", "1 s later");

        Knock("Cube1");
        Knock("Cube2");
        Hold(KeyCode.Space, frame);
        Show("Space after passing");
        Scenes.Click("Button_next");
        Frames(1);
        Show("Button_next after passing");
        Scenes.Click("Button_try");
        Frames(1);
        Show("Button_try");

        Scenes.Click("Button_all");
        Frames(1);
        Show("Button_all");
        Scenes.Click("Button5");
        Show("Button5, locked");
        Scenes.Click("Button2");
        Frames(1);
        Show("Button2, open");

        //level 50's Button_next loads the end scene
        SceneManager.LoadScene("level51");
        Frames(1);
        Show("the end scene");
        Hold(KeyCode.A, 0.9f);
        Show("A held 0.9 s");
        Hold(KeyCode.W, 1);
        Show("W held 1 s");
        Press("Button_right", 0.9f);
        Press("Button_down", 1);
        Show("Button_right held 0.9 s, Button_down held 1 s");
        Scenes.Click("Button_continue");
        Show("Button_continue");
        Scenes.Click("Button_continue");
        Show("Button_continue again");
        Scenes.Click("Button_audio");
        Show("Button_audio");
        Scenes.Click("Button_audio");
        Show("Button_audio again");
        Scenes.Click("Button_all");
        Frames(1);
        Show("Button_all");
        Scenes.Click("Button1");
        Frames(1);
        Show("Button1");
        Scenes.Click("Button_next");
        Frames(1);
        Show("Button_next, level2 already open");
    }

    static void Frames(float count)
    {
        // The count is rounded rather than truncated, so a quotient that float division leaves a
        // hair under a whole number still gives the full number of frames. A count of 0 or less
        // runs no frame.
        for (int n = 0; n < (int)Math.Round(count); n++)
        {
            Host.Frame(frame);
            // Contacts runs after each frame, so triggers fire on the positions that Update has
            // just set.
            Contacts();
        }
    }

    static void Hold(KeyCode key, float seconds)
    {
        // Press marks the key both held and newly pressed. GetKeyDown sees it in the first frame
        // only, and GetKey sees it in every frame until Release.
        Host.Press(key);
        Frames(seconds / frame);
        Host.Release(key);
    }

    static void Press(string button, float seconds)
    {
        // Ui finds the button among Canvas's direct children even when it is hidden. The down and
        // up calls fire its EventTrigger entries of those types, and the frames between them are
        // the time held.
        Host.PointerDown(Scenes.Ui(button));
        Frames(seconds / frame);
        Host.PointerUp(Scenes.Ui(button));
    }

    //the newest snowball, of the given kind, flies until it meets the target
    static void Fly(string target, string kind)
    {
        // Objects keep creation order in the scene list, so Last picks the newest snowball, and it
        // throws if no xueqiu1 object exists. Retagging it to kind is what makes it an xueqiu2
        // snowball.
        GameObject ball = GameObject.FindGameObjectsWithTag("xueqiu1").Last();
        ball.tag = kind;
        // The ball moves only by its Rigidbody velocity in Host.Frame, and no collision is
        // detected. Once it reaches the target's z, the hit is sent by hand.
        while (ball.transform.position.z < GameObject.Find(target).transform.position.z)
        {
            Frames(1);
        }
        Scenes.Hit(target, ball);
        Show(kind + " snowball hits " + target);
        Frames(1);
        Show("the next frame");
    }

    //where an obstacle meets a trigger, the host sends the trigger message as it enters
    static void Contacts()
    {
        // trigger_a stands at x = 2 and trigger_b at x = -2, so Hmove_ab, starting at x = 0, meets
        // one of them after moving 2 units either way.
        Touch("Hmove_ab", "trigger_a", (t, o) => t.position.x >= o.position.x);
        Touch("Hmove_ab", "trigger_b", (t, o) => t.position.x <= o.position.x);
        // trigger stands at y = 2, one unit below Vmove's start.
        Touch("Vmove", "trigger", (t, o) => t.position.y <= o.position.y);
        // For a turn of θ about z, up becomes (-sin θ, cos θ, 0). So up.x ≤ -0.5 means
        // Rotation_pub has turned 30° or more one way, and up.x ≥ 0.5 means the same the other
        // way.
        Touch("Rotation_pub", "trigger_a", (t, o) => t.TransformDirection(Vector3.up).x <= -0.5f);
        Touch("Rotation_pub", "trigger_b", (t, o) => t.TransformDirection(Vector3.up).x >= 0.5f);
    }

    static void Touch(string name, string trigger, Func<Transform, Transform, bool> met)
    {
        GameObject gameObject = GameObject.Find(name);
        // A missing obstacle counts as not touching, which also clears its entry.
        bool touching = gameObject != null && met(gameObject.transform, GameObject.Find(trigger).transform);
        // HashSet.Add returns false for a pair already met, so the trigger message goes once per
        // meeting, not on every frame of it.
        if (touching && touches.Add(name + trigger))
        {
            Scenes.Hit(name, GameObject.Find(trigger));
            Where(name, "meets " + trigger);
        }
        else if (!touching)
        {
            touches.Remove(name + trigger);
        }
    }

    static void Knock(string cube)
    {
        // The cube is only moved below y = 0. The frame lets the scripts' Update see that before
        // Show.
        Scenes.Knock(cube);
        Frames(1);
        Show(cube + " falls off");
    }

    static void Where(string name, string step)
    {
        Transform transform = GameObject.Find(name).transform;
        // Time.time is never reset on scene load, so the seconds count from the start of the run.
        Console.WriteLine("  {0} {1}: at {2}, up {3}, {4:F2} s in", name, step, transform.position, transform.TransformDirection(Vector3.up), Time.time);
    }

    static void Show(string step)
    {
        Console.WriteLine("== " + step);
        // GetInt gives 0 for a pref that was never set.
        Console.WriteLine("  scene {0}, pref guanka {1}", SceneManager.GetActiveScene().name, PlayerPrefs.GetInt("guanka"));
        GameObject canvas = GameObject.Find("Canvas");
        // Texts under an inactive object are left out.
        Text[] texts = canvas.transform.GetComponentsInChildren<Text>();
        if (SceneManager.GetActiveScene().name == "guanka")
        {
            // Open levels are those whose Text is red. The button name "Button12" minus its first
            // 6 characters gives 12.
            Console.WriteLine("  open (red): " + string.Join(" ", texts.Where(t => t.color == Color.red).Select(t => t.transform.parent.name.Remove(0, 6))));
            return;
        }
        Console.WriteLine("  shown: " + string.Join(" | ", texts.Where(t => t.enabled).Select(t => t.name + " " + t.text)));
        // transform.Find reaches Button_continue even when it is hidden, so its state can still be
        // printed. Plane must be active to be found.
        Console.WriteLine("  Button_continue {0}, music {1}", canvas.transform.Find("Button_continue").gameObject.activeSelf ? "shown" : "hidden",
            GameObject.Find("Plane").GetComponent<AudioSource>().isPlaying ? "playing" : "stopped");
        GameObject camera = GameObject.Find("Main Camera");
        // oneShots only grows, so it lists every clip played since the camera was built in this
        // scene.
        Console.WriteLine("  sounds played: [{0}], camera at {1} facing {2}", string.Join(" ", camera.GetComponent<AudioSource>().oneShots.Select(c => c.name)),
            camera.transform.position, camera.transform.TransformDirection(Vector3.forward));
        string[] kinds = { "Cube", "xueqiu1", "xueqiu2", "Untagged" };
        // Cubes are listed first, then snowballs of each tag. Untagged objects are listed only if
        // they carry Rocket, Rocketscence or Xueqiutext.
        foreach (GameObject other in kinds.SelectMany(GameObject.FindGameObjectsWithTag))
        {
            if (other.tag != "Untagged" || other.GetComponent<Rocket>() != null || other.GetComponent<Rocketscence>() != null || other.GetComponent<Xueqiutext>() != null)
            {
                Console.WriteLine("  {0} at {1}", other.name, other.transform.position);
            }
        }
    }
}
