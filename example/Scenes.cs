// The objects of each scene, built in code as Unity would load them: the scene and prefab files are Unity
// assets and not part of the source. guanka is the level select, level1..level50 the levels, and level51,
// which level 50's Button_next loads, the end scene.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Host.Asset removes the prefab from the scene, so Find and tag searches never return it.
    /// Copies made from it are in the scene with tag xueqiu1, which Program.Fly looks for.
    /// </summary>
    static Transform snowball;  //the prefab Sheji fires

    public static void Register()
    {
        // The guard makes a second Register do nothing. Without it, Build would be added to
        // sceneLoaded again and each scene built twice.
        if (snowball == null)
        {
            snowball = new GameObject("xueqiu").transform;
            snowball.gameObject.tag = "xueqiu1";
            snowball.gameObject.AddComponent<Rigidbody>();
            snowball.gameObject.AddComponent<Collider>();
            Host.Asset(snowball.gameObject);
            //the "+N" texts of a bonus, in Resources
            for (int n = 0; n <= 2; n++)
            {
                GameObject text = new GameObject("xueqiu_text" + n);
                text.AddComponent<Xueqiutext>();
                Host.Resource("xueqiu_text" + n, text);
            }
            // LoadScene invokes Build synchronously after clearing the old objects, so a scene's
            // objects exist as soon as LoadScene returns.
            SceneManager.sceneLoaded += Build;
        }
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "guanka")
        {
            Guanka();
        }
        else if (scene.name == "level51")
        {
            End();
        }
        else
        {
            // Any other name must be "level" plus a number: "level12" minus its 5 letters parses
            // to 12. A name not of that form throws FormatException.
            Level(int.Parse(scene.name.Remove(0, 5)));
        }
    }

    static void Guanka()
    {
        // The Canvas holds one Panel carrying both level-select scripts. Button1 to Button50 sit
        // under it, each with a Text child whose parent name Program.Show reads.
        GameObject panel = Add("Panel", new GameObject("Canvas").transform);
        panel.AddComponent<Guanka>();
        panel.AddComponent<Shejiguanka>();
        for (int n = 1; n <= 50; n++)
        {
            GameObject button = Add("Button" + n, panel.transform);
            button.AddComponent<Button>();
            Add("Text", button.transform).AddComponent<Text>();
        }
    }

    static void Level(int guankanum)
    {
        // Names beginning with "Text" get a Text and all others a Button. The children keep this
        // order.
        Canvas("Text_guanka", "Text_sdshu", "Text_syshu", "Text_successful", "Button_all", "Button_try", "Button_next",
            "Button_continue", "Button_audio", "Button_vspeed", "Button_go", "Button_up", "Button_down", "Button_left", "Button_right");
        Sheji sheji = Camera().AddComponent<Sheji>();
        // The fields are set straight after AddComponent and before any frame, so they are in
        // place when Sheji's Start first runs.
        sheji.guankanum = guankanum;
        sheji.sdshu = 3;
        sheji.newobject = snowball;
        sheji.m_shootclip = new AudioClip { name = "shoot" };
        sheji.m_xueqiuclip = new AudioClip { name = "xueqiu" };
        // Cubes sit at y = 0.5, and Knock drops one to y = -1.
        Put("Cube1", "Cube", new Vector3(-1, 0.5f, 10)).AddComponent<Jiancha>();
        Put("Cube2", "Cube", new Vector3(1, 0.5f, 10)).AddComponent<Jiancha>();
        Put("Rocket", "Untagged", new Vector3(0, 1, 5)).AddComponent<Rocket>();
        Put("Rocketscence", "Untagged", new Vector3(0, 1, 8)).AddComponent<Rocketscence>();
        Put("Hmove_ab", "Untagged", new Vector3(0, 3, 12)).AddComponent<Hmove_ab>();
        // The triggers are placed 2 units right and left of Hmove_ab and 1 unit below Vmove.
        // Program.Contacts compares positions against these.
        Put("trigger_a", "trigger_a", new Vector3(2, 3, 12));
        Put("trigger_b", "trigger_b", new Vector3(-2, 3, 12));
        Put("Vmove", "Untagged", new Vector3(4, 3, 12)).AddComponent<Vmove>();
        Put("trigger", "trigger", new Vector3(4, 2, 12));
        Put("Rotation", "Untagged", new Vector3(-5, 1, 12)).AddComponent<Rotation>();
        Put("Rotationend", "Untagged", new Vector3(5, 1, 12)).AddComponent<Rotationend>();
        Put("Rotation_pub", "Untagged", new Vector3(0, 1, 14)).AddComponent<Rotation_pub>();
    }

    static void End()
    {
        Canvas("Text_guanka", "Button_all", "Button_continue", "Button_audio", "Button_up", "Button_down", "Button_left", "Button_right");
        // The end scene's camera gets Endscene, set to 51, and no Sheji.
        Camera().AddComponent<Endscene>().guankanum = 51;
    }

    //Canvas with its texts and buttons, and Plane with its music
    static void Canvas(params string[] names)
    {
        Transform canvas = new GameObject("Canvas").transform;
        foreach (string name in names)
        {
            if (name.StartsWith("Text"))
            {
                Add(name, canvas).AddComponent<Text>();
            }
            else
            {
                Add(name, canvas).AddComponent<Button>();
            }
        }
        // Plane's AudioSource is playing from the moment the scene is built.
        new GameObject("Plane").AddComponent<AudioSource>().Play();
    }

    static GameObject Camera()
    {
        GameObject camera = Put("Main Camera", "MainCamera", new Vector3(0, 1, -10));
        camera.AddComponent<AudioSource>();
        return camera;
    }

    static GameObject Add(string name, Transform parent)
    {
        GameObject gameObject = new GameObject(name);
        // Setting parent also adds the object to the parent's children list, which Transform.Find
        // and GetComponentsInChildren walk.
        gameObject.transform.parent = parent;
        return gameObject;
    }

    static GameObject Put(string name, string tag, Vector3 position)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.tag = tag;
        gameObject.transform.position = position;
        // Every object placed this way has a Collider, so Hit can pass it to OnTriggerEnter.
        // Objects made by Add have none.
        gameObject.AddComponent<Collider>();
        return gameObject;
    }

    //what the player does and sees on the Canvas
    public static GameObject Ui(string name)
    {
        // transform.Find looks at Canvas's direct children, inactive ones included, so unlike
        // GameObject.Find it reaches hidden buttons.
        return GameObject.Find("Canvas").transform.Find(name).gameObject;
    }

    public static Text Text(string name)
    {
        return Ui(name).GetComponent<Text>();
    }

    //a shown button
    public static void Click(string name)
    {
        // onClick is invoked directly, with no frame run. GameObject.Find skips inactive objects,
        // so a hidden button gives null here.
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
    }

    //a snowball knocks the cube off: it falls below y = 0
    public static void Knock(string cube)
    {
        Transform transform = GameObject.Find(cube).transform;
        transform.position = new Vector3(transform.position.x, -1, transform.position.z);
    }

    //a hit: the host sends the trigger message
    public static void Hit(string target, GameObject other)
    {
        // SendMessage does nothing when the target is no longer in the scene. GetComponent gives
        // null if other has no Collider.
        GameObject.Find(target).SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }
}
