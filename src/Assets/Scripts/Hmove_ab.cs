/*
 * Moves the object along its local x axis by a fixed step each frame, reversing direction when its
 * trigger touches objects tagged trigger_a or trigger_b.
 */
using UnityEngine;

public class Hmove_ab : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (hmove == 1)
		{
            // The step is per frame and not scaled by Time.deltaTime, so the speed depends on
            // frame rate.
            transform.Translate(hspeed, 0, 0);
        }
        if (hmove == -1)
        {
            transform.Translate(-hspeed, 0, 0);
         }
	}
    int hmove = 1;
    float hspeed = 0.05f;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "trigger_a")
        {
            hmove = -1;
        }
        if (other.tag == "trigger_b")
        {
            hmove = 1;
        }
    }
}
