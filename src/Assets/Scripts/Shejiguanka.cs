/*
 * Reads the stored highest level from PlayerPrefs into guankamax, and stores guankanum only when
 * guankamax is lower.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Shejiguanka : MonoBehaviour {

    // Use this for initialization
    int guankamax;
    int guankanum = 0;
	void Start () {
        if (PlayerPrefs.GetInt("guanka") != 0)
        {
            guankamax = PlayerPrefs.GetInt("guanka");
        }
        
        if (guankamax < guankanum)
        {
            PlayerPrefs.SetInt("guanka", guankanum);
        }
    }
}
