/*
 * Records how far the player has progressed and wires up the Canvas buttons. Those buttons open
 * the level scene, show or hide a text, stop or restart the audio on "Plane", and steer this
 * object. Start stores the higher of the saved and current level numbers in PlayerPrefs, then
 * attaches click listeners and pointer-down/up triggers. The four direction flags are the only
 * state shared between the pointer callbacks and Update. Each frame, Update combines those flags
 * with WASD and arrow keys to turn the object about the world Y axis and move it along its own
 * forward axis.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventTrigger))]
public class Endscene : MonoBehaviour {
    private Button m_button_all;
    private Button m_button_continue;
    private Button m_button_audio;
    private Button m_button_up;
    private Button m_button_down;
    private Button m_button_left;
    private Button m_button_right;
    /// <summary>
    /// Level number this scene saves as reached; being public, Unity lets it be set in the
    /// Inspector.
    /// </summary>
    public int guankanum;
    /// <summary>
    /// Highest level read back from PlayerPrefs in Start.
    /// </summary>
    private int guankamax;
    /// <summary>
    /// Forward/backward speed in units per second.
    /// </summary>
    private int speed = 5;
    /// <summary>
    /// 1 while the Plane's audio is meant to be playing, 0 after it was stopped.
    /// </summary>
    private int audio_switch = 1;
    /// <summary>
    /// 1 while the Text_guanka text is shown, 0 while hidden.
    /// </summary>
    private int tip = 1;
    /// <summary>
    /// The four flags are true only between a pointer press and release on the matching button.
    /// </summary>
    private bool up = false;
    private bool down = false;
    private bool left = false;
    private bool right = false;


    void Start () {
        GameObject.Find("Canvas").transform.Find("Button_continue").
            GetComponent<Button>().gameObject.SetActive(true);
        // PlayerPrefs.GetInt returns 0 for a missing key, so the first run seeds the value with 1;
        // the next check then always reads a nonzero value.
        if(PlayerPrefs.GetInt("guanka") == 0)
        {
            PlayerPrefs.SetInt("guanka", 1);
        }
        if (PlayerPrefs.GetInt("guanka") != 0)
        {
            guankamax = PlayerPrefs.GetInt("guanka");
        }
        // The saved level only ever rises: with 3 stored and guankanum 5, 5 is saved; with
        // guankanum 2, 3 stays.
        if (guankamax < guankanum)
        {
            PlayerPrefs.SetInt("guanka", guankanum);
        }
        m_button_all = GameObject.Find("Canvas").transform.Find("Button_all").GetComponent<Button>();
        m_button_all.onClick.AddListener(delegate () {
            SceneManager.LoadScene("guanka");
        });
        m_button_continue = GameObject.Find("Canvas").transform.Find("Button_continue").GetComponent<Button>();
        m_button_continue.onClick.AddListener(delegate () {
            // Each click flips the text's visibility and the flag together so they stay in step.
            if (tip == 1)
            {
                GameObject.Find("Canvas").transform.Find("Text_guanka").
                   GetComponent<Text>().enabled = false;
                tip = 0;
            }
            else
            {
                GameObject.Find("Canvas").transform.Find("Text_guanka").
                    GetComponent<Text>().enabled = true;
                tip = 1;
            }
        });
        m_button_audio = GameObject.Find("Canvas").transform.Find("Button_audio").GetComponent<Button>();
        m_button_audio.onClick.AddListener(delegate () {
            // Stop and Play are chosen by the flag rather than by querying the AudioSource, so the
            // flag must be changed only here.
            if (audio_switch == 1)
            {
                GameObject.Find("Plane").GetComponent<AudioSource>().Stop();
                audio_switch = 0;
            }
            else
            {
                GameObject.Find("Plane").GetComponent<AudioSource>().Play();
                audio_switch = 1;
            }
        });

        m_button_up = GameObject.Find("Canvas").transform.Find("Button_up").GetComponent<Button>();
        // A Button's onClick fires only after release, so an EventTrigger is added at runtime to
        // catch press and release separately for hold-to-move. The other three direction buttons
        // repeat this pattern.
        EventTrigger event_up = m_button_up.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry_up = new EventTrigger.Entry();
        entry_up.eventID = EventTriggerType.PointerDown;
        entry_up.callback = new EventTrigger.TriggerEvent();
        entry_up.callback.AddListener(OnMouseUpDown);
        event_up.triggers.Add(entry_up);
        EventTrigger.Entry entry_upUp = new EventTrigger.Entry();
        entry_upUp.eventID = EventTriggerType.PointerUp;
        entry_upUp.callback = new EventTrigger.TriggerEvent();
        entry_upUp.callback.AddListener(OnMouseUpUp);
        event_up.triggers.Add(entry_upUp);

        m_button_down = GameObject.Find("Canvas").transform.Find("Button_down").GetComponent<Button>();
        EventTrigger event_down = m_button_down.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry_down = new EventTrigger.Entry();
        entry_down.eventID = EventTriggerType.PointerDown;
        entry_down.callback = new EventTrigger.TriggerEvent();
        entry_down.callback.AddListener(OnMouseDownDown);
        event_down.triggers.Add(entry_down);
        EventTrigger.Entry entry_downUp = new EventTrigger.Entry();
        entry_downUp.eventID = EventTriggerType.PointerUp;
        entry_downUp.callback = new EventTrigger.TriggerEvent();
        entry_downUp.callback.AddListener(OnMouseDownUp);
        event_down.triggers.Add(entry_downUp);

        m_button_left = GameObject.Find("Canvas").transform.Find("Button_left").GetComponent<Button>();
        EventTrigger event_left = m_button_left.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry_left = new EventTrigger.Entry();
        entry_left.eventID = EventTriggerType.PointerDown;
        entry_left.callback = new EventTrigger.TriggerEvent();
        entry_left.callback.AddListener(OnMouseLeftDown);
        event_left.triggers.Add(entry_left);
        EventTrigger.Entry entry_leftUp = new EventTrigger.Entry();
        entry_leftUp.eventID = EventTriggerType.PointerUp;
        entry_leftUp.callback = new EventTrigger.TriggerEvent();
        entry_leftUp.callback.AddListener(OnMouseLeftUp);
        event_left.triggers.Add(entry_leftUp);

        m_button_right = GameObject.Find("Canvas").transform.Find("Button_right").GetComponent<Button>();
        EventTrigger event_right = m_button_right.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry_right = new EventTrigger.Entry();
        entry_right.eventID = EventTriggerType.PointerDown;
        entry_right.callback = new EventTrigger.TriggerEvent();
        entry_right.callback.AddListener(OnMouseRightDown);
        event_right.triggers.Add(entry_right);
        EventTrigger.Entry entry_rightUp = new EventTrigger.Entry();
        entry_rightUp.eventID = EventTriggerType.PointerUp;
        entry_rightUp.callback = new EventTrigger.TriggerEvent();
        entry_rightUp.callback.AddListener(OnMouseRightUp);
        event_right.triggers.Add(entry_rightUp);
    }
    /// <summary>
    /// Each press/release pair sets or clears one direction flag, which Update reads on the next
    /// frame.
    /// </summary>
    void OnMouseUpDown(BaseEventData pointData)
    {
        up = true;
    }
    void OnMouseUpUp(BaseEventData pointData)
    {
        up = false;
    }
    void OnMouseDownDown(BaseEventData pointData)
    {
        down = true;
    }
    void OnMouseDownUp(BaseEventData pointData)
    {
        down = false;
    }
    void OnMouseLeftDown(BaseEventData pointData)
    {
        left = true;
    }
    void OnMouseLeftUp(BaseEventData pointData)
    {
        left = false;
    }
    void OnMouseRightDown(BaseEventData pointData)
    {
        right = true;
    }
    void OnMouseRightUp(BaseEventData pointData)
    {
        right = false;
    }

    /// <summary>
    /// Keys and on-screen buttons are OR-ed, so either source moves the object, and opposite
    /// directions held together cancel out. Scaling by Time.deltaTime keeps rates
    /// frame-independent: at 60 fps a turn is about 1.67 degrees per frame and a step about 0.083
    /// units.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || left)
        {
            // Rotating in world space turns about the global up axis, so yaw stays level even if
            // the object is tilted.
            transform.Rotate(0, -100 * Time.deltaTime, 0,Space.World);
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || right)
        {
            transform.Rotate(0, 100 * Time.deltaTime, 0,Space.World);
        }
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || up)
        {
            // Translating in local space moves along the direction the object currently faces, so
            // turning changes where forward goes.
            transform.Translate(0, 0, Time.deltaTime * speed, Space.Self);
        }
        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow) || down)
        {
            transform.Translate(0, 0, -Time.deltaTime * speed, Space.Self);
        }
    }
}
