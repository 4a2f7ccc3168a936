/*
 * Spins the object about its local z axis at a frame-rate-independent rate. The rotation is
 * positive while rotation_switch is 1 and negative while it is -1, and it flips on contact with
 * trigger_a or trigger_b.
 */
using UnityEngine;

public class Rotation_pub : MonoBehaviour {

    public float rotation_speed_r = 50;
    public float rotation_speed_l = 50;
    /// <summary>
    /// Any value other than 1 or -1 stops the rotation, because neither branch in Update runs.
    /// </summary>
    public int rotation_switch = 1;

    // Update is called once per frame
    void Update () {
        if (rotation_switch == 1)
        {
            transform.Rotate(0, 0, rotation_speed_r*Time.deltaTime);
        }
        if (rotation_switch == -1)
        {
            transform.Rotate(0, 0, -rotation_speed_l*Time.deltaTime);
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "trigger_a")
        {
            rotation_switch = -1;
        }
        if (other.tag == "trigger_b")
        {
            rotation_switch =  1;
        }
    }
}
