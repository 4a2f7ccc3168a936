/*
 * Level controller placed on the main camera. Start records the reached level in PlayerPrefs under
 * guanka, counts the objects tagged Cube and wires the on-screen buttons. Update moves and tilts
 * the camera from keys or held direction buttons, plays the pickup sound, and fires snowballs
 * along the camera's forward direction. Other scripts share state through the public fields:
 * falling blocks decrement cubenum and set succseccful, and pickups raise sdshu and
 * m_xueqiuclip_bool. Once succseccful is 1, firing stops and the success text shows every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;


//雪球发射及计算脚本，将该脚本设置主摄像机
[RequireComponent(typeof(EventTrigger))]
public class Sheji : MonoBehaviour
{
    /// <summary>
    /// Sideways speed in units per second; Update multiplies it by Time.deltaTime.
    /// </summary>
    private int speed = 5;  //平移速度参数
    /// <summary>
    /// 0 selects the normal tilt rate of 25 degrees per second, and 1 selects the slow rate of 5;
    /// the vspeed button switches between them.
    /// </summary>
    private int vspeed = 0; //旋转角速度参数开关
    private int vspeednum = 25; //旋转角速度参数
    public Transform newobject;  //雪球类型
    /// <summary>
    /// Remaining snowballs; each shot decrements it and the pickup scripts increase it, so its
    /// starting value comes from the scene setup.
    /// </summary>
    public int sdshu = 0; //雪球初始数
    public AudioClip m_shootclip;  //发射声音
    /// <summary>
    /// 1 means on. It gates the shot sound and tracks the state of the Plane audio, but not the
    /// pickup sound.
    /// </summary>
    private int audio_switch = 1;  //声音开关
    AudioSource m_audio;

    /// <summary>
    /// Set by the go button and cleared on the next Update, so one click fires at most one
    /// snowball.
    /// </summary>
    private bool go = false;  //发射
    /// <summary>
    /// up, down, left and right are true while the matching on-screen button is held, set by the
    /// pointer handlers further down.
    /// </summary>
    private bool up = false;
    private bool down = false;
    private bool left = false;
    private bool right = false;

    public AudioClip m_xueqiuclip;
    /// <summary>
    /// Set by the pickup scripts; Update plays m_xueqiuclip once and clears the flag.
    /// </summary>
    public bool m_xueqiuclip_bool = false;

    UnityEngine.UI.Button m_button_all;//从界面拿到全部关卡界面按钮列表
    UnityEngine.UI.Button m_button_try;//从界面拿到再试一次按钮列表
    UnityEngine.UI.Button m_button_next;//从界面拿到挑战下一关按钮列表
    UnityEngine.UI.Button m_button_continue;//从界面拿到继续按钮列表
    UnityEngine.UI.Button m_button_audio;//从界面拿到声音开关按钮列表
    UnityEngine.UI.Button m_button_vspeed;//拿到方向调解速度开关按钮列表
    UnityEngine.UI.Button m_button_go;//从界面拿到发射按钮列表
    UnityEngine.UI.Button m_button_up;//拿到方向上按钮列表
    UnityEngine.UI.Button m_button_down;//拿到方向下按钮列表
    UnityEngine.UI.Button m_button_left;//拿到方向左按钮列表
    UnityEngine.UI.Button m_button_right;//拿到方向右按钮列表


    GameObject[] cube;  //方块个数
    /// <summary>
    /// Starts as the number of Cube-tagged objects found in Start; each block that falls below y =
    /// 0 decrements it.
    /// </summary>
    public int cubenum;    //方块数
    /// <summary>
    /// This scene's level number. The next button loads a scene named level followed by this number
    /// plus one.
    /// </summary>
    public int guankanum;  //当前关卡
    private int guankanextnum;  //下一关卡
    /// <summary>
    /// Highest level stored before this scene began; it is not refreshed when Start writes a higher
    /// value.
    /// </summary>
    private int guankamax;  //已通过的最大关卡
    /// <summary>
    /// 0 while playing and 1 once every block has fallen. A value of 1 unlocks the next button and
    /// blocks further shots.
    /// </summary>
    public int succseccful = 0;  //通关判断条件
   

    void Start() {
        // Clears any pickup sound request carried in the field's serialized value.
        m_xueqiuclip_bool = false;
        // Hides the continue button until the next button shows its must-clear-first prompt.
        GameObject.Find("Canvas").transform.Find("Button_continue").GetComponent<UnityEngine.UI.Button>().gameObject.SetActive(false);
        //标记已通过的最大关卡
        if (PlayerPrefs.GetInt("guanka") == 0)
        {
            // A missing key reads as 0, so on the first run level 1 is recorded as reached.
            PlayerPrefs.SetInt("guanka", 1);
        }
        if (PlayerPrefs.GetInt("guanka") != 0)
        {
            // This always runs after the step above, so guankamax is at least 1 unless a negative
            // value was stored.
            guankamax = PlayerPrefs.GetInt("guanka");
        }
        // Records this level as reached on entry, before it is cleared, while guankamax keeps the
        // old value. For example, a stored 2 on entering level 3 stores 3, but guankamax stays 2.
        if (guankamax < guankanum)
        {
            PlayerPrefs.SetInt("guanka", guankanum);
        }
        guankanextnum = guankanum + 1;
        //显示关卡
        GameObject.Find("Canvas").transform.Find("Text_guanka").GetComponent<UnityEngine.UI.Text>().text = "第" + guankanum + "关";
        //寻找方块个数
        cube = GameObject.FindGameObjectsWithTag("Cube");
        // Counted once at start, so blocks spawned later are not included.
        cubenum = cube.Length;

        //显示雪球个数
        GameObject.Find("Canvas").transform.Find("Text_sdshu").GetComponent<UnityEngine.UI.Text>().text = string.Format("雪球数：{0}", sdshu);
        GameObject.Find("Canvas").transform.Find("Text_successful").GetComponent<UnityEngine.UI.Text>().enabled = false;
        // Update plays both the shot and pickup clips through this AudioSource.
        m_audio = GetComponent<AudioSource>();



        //按钮点击方法写入，全部关卡按钮
        m_button_all = GameObject.Find("Canvas").transform.Find("Button_all").GetComponent<UnityEngine.UI.Button>();
        m_button_all.onClick.AddListener(() =>
        {
            //跳转到全部关卡界面
                SceneManager.LoadScene("guanka");
        });
        //再试一次按钮
        m_button_try = GameObject.Find("Canvas").transform.Find("Button_try").GetComponent<UnityEngine.UI.Button>();
        m_button_try.onClick.AddListener(() =>
        {
            //跳转到当前场景进行重新判断
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        });

        //挑战下一关按钮
        m_button_next = GameObject.Find("Canvas").transform.Find("Button_next").GetComponent<UnityEngine.UI.Button>();
        // The next level loads if it was already within the stored maximum before this scene, or
        // if this level has just been cleared. With guankanum 3 and a stored max of 5, next is 4
        // <= 5, so level4 loads at once. With a stored max of 2, it needs succseccful == 1.
        m_button_next.onClick.AddListener(() =>
        {
            //判断是否通过最大关卡，通过则进行下一关
            if (guankanextnum <= guankamax || (succseccful == 1))
            {
                SceneManager.LoadScene("level" + guankanextnum);

            }
            else
            {
                // Otherwise it shows the prompt and the continue button, whose handler hides both
                // again.
                GameObject.Find("Canvas").transform.Find("Text_successful").GetComponent<UnityEngine.UI.Text>().enabled = true;
                GameObject.Find("Canvas").transform.Find("Text_successful").GetComponent<UnityEngine.UI.Text>().text = "提示:必须先通过本关哦" ;
                GameObject.Find("Canvas").transform.Find("Button_continue").GetComponent<UnityEngine.UI.Button>().gameObject.SetActive(true);
            }

        });

        //继续按钮
        m_button_continue = GameObject.Find("Canvas").transform.Find("Button_continue").GetComponent<UnityEngine.UI.Button>();
        m_button_continue.onClick.AddListener(() =>
        {
            //隐藏继续按钮同时隐藏提示字体，继续游戏
            GameObject.Find("Canvas").transform.Find("Text_successful").GetComponent<UnityEngine.UI.Text>().enabled = false;
            m_button_continue.gameObject.SetActive(false);

        });

        //开关声音按钮
        m_button_audio = GameObject.Find("Canvas").transform.Find("Button_audio").GetComponent<UnityEngine.UI.Button>();
        m_button_audio.onClick.AddListener(() =>
        {
            // Stops or restarts only the AudioSource on the object named Plane, and flips
            // audio_switch, which also silences shots.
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


        //开关方向按钮点击的改变速度
        m_button_vspeed = GameObject.Find("Canvas").transform.Find("Button_vspeed").GetComponent<UnityEngine.UI.Button>();
        m_button_vspeed.onClick.AddListener(() =>
        {
            // Alternates the tilt rate between 25 and 5 degrees per second.
            if (vspeed == 0)
            {
                vspeednum = 5;
                vspeed = 1;
            }
            else if (vspeed == 1)
            {
                vspeednum = 25;
                vspeed = 0;
            }
        });

        //方向发射方法
        m_button_go = GameObject.Find("Canvas").transform.Find("Button_go").GetComponent<UnityEngine.UI.Button>();
        // Only sets a flag, so the button and the Space key go through the same ammo and success
        // checks in Update.
        m_button_go.onClick.AddListener(() =>
        {
            if (!go)
            {
                go = true;
            }
           

        });

        //方向输入方法写入，上
       
                m_button_up = GameObject.Find("Canvas").transform.Find("Button_up").GetComponent<UnityEngine.UI.Button>();
                // A separate EventTrigger catches press and release, which onClick alone does not
                // give. The same pattern repeats for the down, left and right buttons.
                var trigger1 = m_button_up.gameObject.AddComponent<EventTrigger>();
                //添加鼠标按下监听
                EventTrigger.Entry entry1 = new EventTrigger.Entry();
                entry1.eventID = EventTriggerType.PointerDown;  //按下
                entry1.callback = new EventTrigger.TriggerEvent();
                entry1.callback.AddListener(OnMouseUpDown);
                trigger1.triggers.Add(entry1);

                //添加鼠标放开监听
                EventTrigger.Entry exit1 = new EventTrigger.Entry();
                exit1.eventID = EventTriggerType.PointerUp; //放开
                exit1.callback = new EventTrigger.TriggerEvent();
                exit1.callback.AddListener(OnMouseUpUp);
                trigger1.triggers.Add(exit1);

        //方向输入方法写入，下
        m_button_down = GameObject.Find("Canvas").transform.Find("Button_down").GetComponent<UnityEngine.UI.Button>();
        var trigger2 = m_button_down.gameObject.AddComponent<EventTrigger>();
        //添加鼠标按下监听
        EventTrigger.Entry entry2 = new EventTrigger.Entry();
        entry2.eventID = EventTriggerType.PointerDown;  //按下
        entry2.callback = new EventTrigger.TriggerEvent();
        entry2.callback.AddListener(OnMouseDownDown);
        trigger2.triggers.Add(entry2);

        //添加鼠标放开监听
        EventTrigger.Entry exit2 = new EventTrigger.Entry();
        exit2.eventID = EventTriggerType.PointerUp; //放开
        exit2.callback = new EventTrigger.TriggerEvent();
        exit2.callback.AddListener(OnMouseDownUp);
        trigger2.triggers.Add(exit2);

        //方向输入方法写入，左
        m_button_left = GameObject.Find("Canvas").transform.Find("Button_left").GetComponent<UnityEngine.UI.Button>();
        var trigger3 = m_button_left.gameObject.AddComponent<EventTrigger>();
        //添加鼠标按下监听
        EventTrigger.Entry entry3 = new EventTrigger.Entry();
        entry3.eventID = EventTriggerType.PointerDown;  //按下
        entry3.callback = new EventTrigger.TriggerEvent();
        entry3.callback.AddListener(OnMouseLeftDown);
        trigger3.triggers.Add(entry3);

        //添加鼠标放开监听
        EventTrigger.Entry exit3 = new EventTrigger.Entry();
        exit3.eventID = EventTriggerType.PointerUp; //放开
        exit3.callback = new EventTrigger.TriggerEvent();
        exit3.callback.AddListener(OnMouseLeftUp);
        trigger3.triggers.Add(exit3);

        //方向输入方法写入，右
        m_button_right = GameObject.Find("Canvas").transform.Find("Button_right").GetComponent<UnityEngine.UI.Button>();
        var trigger4 = m_button_right.gameObject.AddComponent<EventTrigger>();
        //添加鼠标按下监听
        EventTrigger.Entry entry4 = new EventTrigger.Entry();
        entry4.eventID = EventTriggerType.PointerDown;  //按下
        entry4.callback = new EventTrigger.TriggerEvent();
        entry4.callback.AddListener(OnMouseRightDown);
        trigger4.triggers.Add(entry4);

        //添加鼠标放开监听
        EventTrigger.Entry exit4 = new EventTrigger.Entry();
        exit4.eventID = EventTriggerType.PointerUp; //放开
        exit4.callback = new EventTrigger.TriggerEvent();
        exit4.callback.AddListener(OnMouseRightUp);
        trigger4.triggers.Add(exit4);

    }




    /// <summary>
    /// Press and release handlers set and clear the direction flags; Update reads them each frame,
    /// so a held button acts like a held key.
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



    void Update()
    {
        // Plays the pickup sound at most once per frame, however many pickups set the flag, and
        // ignores audio_switch.
        if (m_xueqiuclip_bool)
        {
            m_audio.PlayOneShot(m_xueqiuclip);
            m_xueqiuclip_bool = false;
        }
            //摄像机移动，可以更换GameObject.Find("对象");来控制对象移动，也可以使用摄像机的transform来控制摄像机
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || left)
        {
            // For example, at 60 frames per second with speed 5, this moves about 0.083 units per
            // frame, or 5 units per second.
            transform.Translate(-Time.deltaTime * speed, 0, 0);

        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || right)
        {
            transform.Translate(Time.deltaTime * speed, 0, 0);

        }
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || up)
        {
            // Pitches about the local x axis; a negative angle tilts the view up and a positive
            // one tilts it down.
            transform.Rotate(-vspeednum * Time.deltaTime, 0, 0);
                     
        }
        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow) || down)
        {
            transform.Rotate(vspeednum * Time.deltaTime, 0, 0);

        }


            // Rewrites the success text every frame while cleared, replacing any other prompt in
            // the same Text element.
            if (succseccful == 1)
        {
            GameObject.Find("Canvas").transform.Find("Text_successful").GetComponent<UnityEngine.UI.Text>().enabled = true;
            GameObject.Find("Canvas").transform.Find("Text_successful").GetComponent<UnityEngine.UI.Text>().text = "恭喜过关，你真棒！";
        }


        //按照指定方向发射雪球，可以通过上下左右键调节发射角度范围，也可以固定按下发射方向，yi一键发射，可以通过改变transform.rotation来实现角度调整，需要重写雪球运动方式
        if (go || Input.GetKeyDown(KeyCode.Space))
        {
            // The flag is cleared before the checks, so a click with no ammo is not kept for
            // later.
            go = false;
            // Firing needs ammo and an uncleared level; after success neither branch runs, so
            // Space and the go button do nothing.
            if (sdshu > 0 &&succseccful==0)

            {
                if (audio_switch == 1)
                {
                    m_audio.PlayOneShot(m_shootclip);
                }
                Transform trans = Instantiate(newobject, transform.position, transform.rotation);
                // Each snowball is removed 3 seconds after it is spawned.
                Destroy(trans.gameObject, 3f);
                Vector3 f = transform.TransformDirection(Vector3.forward);//相对平移
                // A single force of 1111 along the camera's forward direction is applied with the
                // default force mode.
                trans.GetComponent<Rigidbody>().AddForce(f * 1111);
                // The count is decremented only after a shot is spawned and only when it was above
                // 0, so it does not go below 0 here.
                sdshu--;
                GameObject.Find("Canvas").transform.Find("Text_sdshu").GetComponent<UnityEngine.UI.Text>().text = string.Format("雪球数：{0}", sdshu);
            }
            else if(sdshu <= 0 && succseccful == 0)
            {

                GameObject.Find("Canvas").transform.Find("Text_successful").GetComponent<UnityEngine.UI.Text>().enabled = true;
                GameObject.Find("Canvas").transform.Find("Text_successful").GetComponent<UnityEngine.UI.Text>().text = "你没雪球了！";
            }
        }
    }
}
