/*
 * Builds a level-select screen from saved progress. On Start it reads the highest unlocked level
 * number from PlayerPrefs, then walks the child objects whose names contain "Button". For each one
 * it parses the level number from the name and colors that object's "Text" child red when the
 * level is unlocked and black when it is not. It then looks up fifty direct children named Button1
 * through Button50 and gives each a click listener that loads the scene "level" plus the same
 * number, but only when its label is red at click time. The label color is thus the only unlocked
 * state the click handlers see, and the coloring pass must run before any click, which holds
 * because both happen inside Start and clicks arrive on later frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Must sit on the parent of the level buttons: the name scan below covers every descendant, while
/// the Transform.Find lookups see only direct children.
/// </summary>
public class Guanka : MonoBehaviour
{
    /// <summary>
    /// Highest unlocked level, read from the "guanka" PlayerPrefs key. Levels numbered at or below
    /// it count as playable, and it stays 0 when the key was never saved.
    /// </summary>
    private int guankamax;
    /// <summary>
    /// One field per button, Button1 through Button50. Each is read again inside its own click
    /// listener, so it must be assigned before that listener can fire.
    /// </summary>
    private Button m_button_1;
    private Button m_button_2;
    private Button m_button_3;
    private Button m_button_4;
    private Button m_button_5;
    private Button m_button_6;
    private Button m_button_7;
    private Button m_button_8;
    private Button m_button_9;
    private Button m_button_10;
    private Button m_button_11;
    private Button m_button_12;
    private Button m_button_13;
    private Button m_button_14;
    private Button m_button_15;
    private Button m_button_16;
    private Button m_button_17;
    private Button m_button_18;
    private Button m_button_19;
    private Button m_button_20;
    private Button m_button_21;
    private Button m_button_22;
    private Button m_button_23;
    private Button m_button_24;
    private Button m_button_25;
    private Button m_button_26;
    private Button m_button_27;
    private Button m_button_28;
    private Button m_button_29;
    private Button m_button_30;
    private Button m_button_31;
    private Button m_button_32;
    private Button m_button_33;
    private Button m_button_34;
    private Button m_button_35;
    private Button m_button_36;
    private Button m_button_37;
    private Button m_button_38;
    private Button m_button_39;
    private Button m_button_40;
    private Button m_button_41;
    private Button m_button_42;
    private Button m_button_43;
    private Button m_button_44;
    private Button m_button_45;
    private Button m_button_46;
    private Button m_button_47;
    private Button m_button_48;
    private Button m_button_49;
    private Button m_button_50;
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 when the key is missing, so a fresh install shows every button numbered
        // 1 or more as locked. Example: a stored value of 3 makes Button1 to Button3 red and
        // Button4 onward black.
        guankamax = PlayerPrefs.GetInt("guanka");
        // With the default argument, GetComponentsInChildren returns this object and all active
        // descendants at any depth but skips inactive ones, so a disabled button keeps whatever
        // label color the scene gave it.
        Transform[] gameObjects = GetComponentsInChildren<Transform>();
        foreach (Transform s in gameObjects)
        {
            // Contains matches "Button" anywhere in the name, but the next two lines assume it is
            // the prefix followed only by the number.
            if (s.name.Contains("Button"))
            {
                string buttonName = s.name;
                // Drops the first six characters, the length of "Button", so "Button12" becomes
                // "12".
                string numberText = buttonName.Remove(0, 6);
                // int.Parse throws a FormatException unless the remainder is plain digits. A
                // matched object named "Button1 (1)", "MyButton2" or just "Button" would therefore
                // stop Start here, before any of the listeners below is attached.
                int level = int.Parse(numberText);
                // Locked case: the level number is greater than the saved maximum, for example
                // level 4 when guankamax is 3.
                if (level > guankamax)
                {
                    // Black marks the level as locked, and the listeners below load a scene only
                    // for red labels, so clicking does nothing. Find("Text") looks only at direct
                    // children and returns null if there is none, which would throw here.
                    s.transform.Find("Text").GetComponent<Text>().color = Color.black;
                }
                else if (level <= guankamax)
                {
                    // Unlocked case, which includes the level equal to the saved maximum:
                    // guankamax 3 unlocks level 3 itself. Color.red is the value the listeners
                    // test, so any other color here would leave the level unplayable.
                    s.transform.Find("Text").GetComponent<Text>().color = Color.red;
                }
            }
        }
           
 
        // Find matches the exact name among direct children only, unlike the descendant scan
        // above. If a ButtonN child is missing, GetComponent is called on null and throws, and
        // none of the listeners below get attached.
        m_button_1 = transform.Find("Button1").GetComponent<Button>();
        m_button_2 = transform.Find("Button2").GetComponent<Button>();
        m_button_3 = transform.Find("Button3").GetComponent<Button>();
        m_button_4 = transform.Find("Button4").GetComponent<Button>();
        m_button_5 = transform.Find("Button5").GetComponent<Button>();
        m_button_6 = transform.Find("Button6").GetComponent<Button>();
        m_button_7 = transform.Find("Button7").GetComponent<Button>();
        m_button_8 = transform.Find("Button8").GetComponent<Button>();
        m_button_9 = transform.Find("Button9").GetComponent<Button>();
        m_button_10 = transform.Find("Button10").GetComponent<Button>();
        m_button_11 = transform.Find("Button11").GetComponent<Button>();
        m_button_12 = transform.Find("Button12").GetComponent<Button>();
        m_button_13 = transform.Find("Button13").GetComponent<Button>();
        m_button_14 = transform.Find("Button14").GetComponent<Button>();
        m_button_15 = transform.Find("Button15").GetComponent<Button>();
        m_button_16 = transform.Find("Button16").GetComponent<Button>();
        m_button_17 = transform.Find("Button17").GetComponent<Button>();
        m_button_18 = transform.Find("Button18").GetComponent<Button>();
        m_button_19 = transform.Find("Button19").GetComponent<Button>();
        m_button_20 = transform.Find("Button20").GetComponent<Button>();
        m_button_21 = transform.Find("Button21").GetComponent<Button>();
        m_button_22 = transform.Find("Button22").GetComponent<Button>();
        m_button_23 = transform.Find("Button23").GetComponent<Button>();
        m_button_24 = transform.Find("Button24").GetComponent<Button>();
        m_button_25 = transform.Find("Button25").GetComponent<Button>();
        m_button_26 = transform.Find("Button26").GetComponent<Button>();
        m_button_27 = transform.Find("Button27").GetComponent<Button>();
        m_button_28 = transform.Find("Button28").GetComponent<Button>();
        m_button_29 = transform.Find("Button29").GetComponent<Button>();
        m_button_30 = transform.Find("Button30").GetComponent<Button>();
        m_button_31 = transform.Find("Button31").GetComponent<Button>();
        m_button_32 = transform.Find("Button32").GetComponent<Button>();
        m_button_33 = transform.Find("Button33").GetComponent<Button>();
        m_button_34 = transform.Find("Button34").GetComponent<Button>();
        m_button_35 = transform.Find("Button35").GetComponent<Button>();
        m_button_36 = transform.Find("Button36").GetComponent<Button>();
        m_button_37 = transform.Find("Button37").GetComponent<Button>();
        m_button_38 = transform.Find("Button38").GetComponent<Button>();
        m_button_39 = transform.Find("Button39").GetComponent<Button>();
        m_button_40 = transform.Find("Button40").GetComponent<Button>();
        m_button_41 = transform.Find("Button41").GetComponent<Button>();
        m_button_42 = transform.Find("Button42").GetComponent<Button>();
        m_button_43 = transform.Find("Button43").GetComponent<Button>();
        m_button_44 = transform.Find("Button44").GetComponent<Button>();
        m_button_45 = transform.Find("Button45").GetComponent<Button>();
        m_button_46 = transform.Find("Button46").GetComponent<Button>();
        m_button_47 = transform.Find("Button47").GetComponent<Button>();
        m_button_48 = transform.Find("Button48").GetComponent<Button>();
        m_button_49 = transform.Find("Button49").GetComponent<Button>();
        // All fifty fields are filled before any listener is added. The lambdas below read these
        // fields when clicked, not when created.
        m_button_50 = transform.Find("Button50").GetComponent<Button>();


        // Each listener rereads its own label color at click time instead of comparing the level
        // number with guankamax, so the coloring done above is what decides whether a level opens.
        // All fifty listeners follow this same pattern with their own number.
        m_button_1.onClick.AddListener(() =>
        {
         
            // Compared against the same Color.red constant assigned in the loop, so a label
            // colored red there passes this check.
            if (m_button_1.transform.Find("Text").GetComponent<Text>().color == Color.red)
          {
          // Loading by name requires "level1" to be in the build's scene list. In the default
          // single mode LoadScene unloads the current scene, this object included.
          SceneManager.LoadScene("level1");
          }
        });
        // Captures m_button_2 rather than a loop variable, so this handler always checks Button2's
        // own label, whichever button was clicked last.
        m_button_2.onClick.AddListener(() =>
        {

            if (m_button_2.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level2");
            }
        });
        m_button_3.onClick.AddListener(() =>
        {

            if (m_button_3.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level3");
            }
        });
        m_button_4.onClick.AddListener(() =>
        {

            if (m_button_4.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level4");
            }
        });
        m_button_5.onClick.AddListener(() =>
        {

            if (m_button_5.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level5");
            }
        });
        m_button_6.onClick.AddListener(() =>
        {

            if (m_button_6.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level6");
            }
        });
        m_button_7.onClick.AddListener(() =>
        {

            if (m_button_7.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level7");
            }
        });
        m_button_8.onClick.AddListener(() =>
        {

            if (m_button_8.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level8");
            }
        });
        m_button_9.onClick.AddListener(() =>
        {

            if (m_button_9.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level9");
            }
        });
        m_button_10.onClick.AddListener(() =>
        {

            if (m_button_10.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level10");
            }
        });
        m_button_11.onClick.AddListener(() =>
        {

            if (m_button_11.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level11");
            }
        });
        m_button_12.onClick.AddListener(() =>
        {

            if (m_button_12.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level12");
            }
        });
        m_button_13.onClick.AddListener(() =>
        {

            if (m_button_13.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level13");
            }
        });
        m_button_14.onClick.AddListener(() =>
        {

            if (m_button_14.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level14");
            }
        });
        m_button_15.onClick.AddListener(() =>
        {

            if (m_button_15.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level15");
            }
        });
        m_button_16.onClick.AddListener(() =>
        {

            if (m_button_16.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level16");
            }
        });
        m_button_17.onClick.AddListener(() =>
        {

            if (m_button_17.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level17");
            }
        });
        m_button_18.onClick.AddListener(() =>
        {

            if (m_button_18.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level18");
            }
        });
        m_button_19.onClick.AddListener(() =>
        {

            if (m_button_19.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level19");
            }
        });
        // With a saved maximum of 19 this label stays black, so clicking it does nothing until the
        // stored progress reaches 20.
        m_button_20.onClick.AddListener(() =>
        {

            if (m_button_20.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level20");
            }
        });
        m_button_21.onClick.AddListener(() =>
        {

            if (m_button_21.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level21");
            }
        });
        m_button_22.onClick.AddListener(() =>
        {

            if (m_button_22.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level22");
            }
        });
        m_button_23.onClick.AddListener(() =>
        {

            if (m_button_23.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level23");
            }
        });
        m_button_24.onClick.AddListener(() =>
        {

            if (m_button_24.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level24");
            }
        });
        m_button_25.onClick.AddListener(() =>
        {

            if (m_button_25.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level25");
            }
        });
        m_button_26.onClick.AddListener(() =>
        {

            if (m_button_26.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level26");
            }
        });
        m_button_27.onClick.AddListener(() =>
        {

            if (m_button_27.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level27");
            }
        });
        m_button_28.onClick.AddListener(() =>
        {

            if (m_button_28.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level28");
            }
        });
        m_button_29.onClick.AddListener(() =>
        {

            if (m_button_29.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level29");
            }
        });
        m_button_30.onClick.AddListener(() =>
        {

            if (m_button_30.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level30");
            }
        });
        m_button_31.onClick.AddListener(() =>
        {

            if (m_button_31.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level31");
            }
        });
        m_button_32.onClick.AddListener(() =>
        {

            if (m_button_32.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level32");
            }
        });
        m_button_33.onClick.AddListener(() =>
        {

            if (m_button_33.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level33");
            }
        });
        m_button_34.onClick.AddListener(() =>
        {

            if (m_button_34.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level34");
            }
        });
        // The level number appears twice, in the name of the button that is looked up and in the
        // scene string, and both must agree with the number parsed from the object's name for the
        // color check to guard the right scene.
        m_button_35.onClick.AddListener(() =>
        {

            if (m_button_35.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level35");
            }
        });
        m_button_36.onClick.AddListener(() =>
        {

            if (m_button_36.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level36");
            }
        });
        m_button_37.onClick.AddListener(() =>
        {

            if (m_button_37.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level37");
            }
        });
        m_button_38.onClick.AddListener(() =>
        {

            if (m_button_38.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level38");
            }
        });
        m_button_39.onClick.AddListener(() =>
        {

            if (m_button_39.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level39");
            }
        });
        m_button_40.onClick.AddListener(() =>
        {

            if (m_button_40.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level40");
            }
        });
        m_button_41.onClick.AddListener(() =>
        {

            if (m_button_41.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level41");
            }
        });
        m_button_42.onClick.AddListener(() =>
        {

            if (m_button_42.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level42");
            }
        });
        m_button_43.onClick.AddListener(() =>
        {

            if (m_button_43.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level43");
            }
        });
        m_button_44.onClick.AddListener(() =>
        {

            if (m_button_44.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level44");
            }
        });
        m_button_45.onClick.AddListener(() =>
        {

            if (m_button_45.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level45");
            }
        });
        m_button_46.onClick.AddListener(() =>
        {

            if (m_button_46.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level46");
            }
        });
        m_button_47.onClick.AddListener(() =>
        {

            if (m_button_47.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level47");
            }
        });
        m_button_48.onClick.AddListener(() =>
        {

            if (m_button_48.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level48");
            }
        });
        m_button_49.onClick.AddListener(() =>
        {

            if (m_button_49.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                SceneManager.LoadScene("level49");
            }
        });
        // Last button. Level 50 opens only when the saved value is 50 or more, and any larger
        // stored value simply unlocks all fifty buttons, since no button here has a higher number.
        m_button_50.onClick.AddListener(() =>
        {

            if (m_button_50.transform.Find("Text").GetComponent<Text>().color == Color.red)
            {
                // Loads the final scene in the "level1" to "level50" range, and the same
                // build-list requirement applies.
                SceneManager.LoadScene("level50");
            }
        });



    }


}
