using UnityEngine;

public class Vmove : MonoBehaviour {

    float vspeed = 0.01f;
    /// <summary>
    /// 1 descends 0.01 units per frame, 0 stops.
    /// </summary>
    int vmove = 1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (vmove == 1)
        {
            transform.Translate(0, -vspeed, 0);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "trigger")
        {
            // Nothing here sets it back, so the stop is permanent.
            vmove = 0;
        }
    }
}
