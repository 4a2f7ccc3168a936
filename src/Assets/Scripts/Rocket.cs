/*
 * Handles a shot snowball hitting pickups tagged xueqiu0, xueqiu1 or xueqiu2. Each pickup adds 0,
 * 1 or 2 to Sheji.sdshu on the Main Camera and raises Sheji's sound flag. It also updates the
 * count label and spawns the matching text prefab from Resources where the pickup was. Both this
 * object and the pickup are then destroyed, so each snowball collects at most one pickup.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
    
	}

    /// <summary>
    /// Holds the new count, which is written back to Sheji and shown on the label.
    /// </summary>
    int rocketnum;


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "xueqiu0")
        {
            // The xueqiu0 case leaves the count unchanged but still plays the sound and shows its
            // text.
            rocketnum = GameObject.Find("Main Camera").GetComponent<Sheji>().sdshu ;
            GameObject.Find("Main Camera").GetComponent<Sheji>().sdshu = rocketnum;
            // This only raises a flag; Sheji.Update plays m_xueqiuclip once through the camera's
            // AudioSource and then clears it.
            GameObject.Find("Main Camera").GetComponent<Sheji>().m_xueqiuclip_bool = true;
            GameObject.Find("Canvas").transform.Find("Text_sdshu").GetComponent<UnityEngine.UI.Text>().text = string.Format("雪球数：{0}", rocketnum);

            GameObject prefab = Resources.Load<GameObject>("xueqiu_text0");
            GameObject.Instantiate(prefab, other.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            Destroy(other.gameObject);
        }

        if (other.tag == "xueqiu1")
        {
            // Hides the prompt text, so a message such as the out-of-snowballs notice disappears
            // once more ammo arrives.
            GameObject.Find("Canvas").transform.Find("Text_successful").GetComponent<UnityEngine.UI.Text>().enabled = false;
            // For example, with 0 snowballs left this stores 1, and Sheji can fire again if the
            // level is not yet cleared.
            rocketnum = 1 + GameObject.Find("Main Camera").GetComponent<Sheji>().sdshu ;
            GameObject.Find("Main Camera").GetComponent<Sheji>().sdshu = rocketnum;
            GameObject.Find("Main Camera").GetComponent<Sheji>().m_xueqiuclip_bool = true;
            GameObject.Find("Canvas").transform.Find("Text_sdshu").GetComponent<UnityEngine.UI.Text>().text = string.Format("雪球数：{0}", rocketnum);

            GameObject prefab = Resources.Load<GameObject>("xueqiu_text1");
            GameObject.Instantiate(prefab, other.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            Destroy(other.gameObject);
        }

        if (other.tag == "xueqiu2")
        {
            GameObject.Find("Canvas").transform.Find("Text_successful").GetComponent<UnityEngine.UI.Text>().enabled = false;
            rocketnum = 2 + GameObject.Find("Main Camera").GetComponent<Sheji>().sdshu ;
            GameObject.Find("Main Camera").GetComponent<Sheji>().sdshu = rocketnum;
            GameObject.Find("Main Camera").GetComponent<Sheji>().m_xueqiuclip_bool = true;
            GameObject.Find("Canvas").transform.Find("Text_sdshu").GetComponent<UnityEngine.UI.Text>().text = string.Format("雪球数：{0}", rocketnum);

            GameObject prefab = Resources.Load<GameObject>("xueqiu_text2");
            GameObject.Instantiate(prefab, other.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            Destroy(other.gameObject);
        }
    }
}
