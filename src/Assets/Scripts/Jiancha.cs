/*
 * Attached to each target block, this refreshes the target label from the shared Sheji.cubenum
 * every frame. Once the block falls below y = 0, it decrements that count, flags the level as won
 * when the count reaches zero, and destroys itself.
 */
using UnityEngine;
//检查方块是否掉落
public class Jiancha : MonoBehaviour {
	
    void Update()
    {
        sy = GameObject.Find("Main Camera").GetComponent<Sheji>().cubenum;  //普通方式引用场景物体
        GameObject.Find("Canvas").transform.Find("Text_syshu").GetComponent<UnityEngine.UI.Text>().text = string.Format("目标数：{0}", sy);
        if (this.gameObject.transform.position.y < 0)  //检查方块本身
        {
            sy = --GameObject.Find("Main Camera").GetComponent<Sheji>().cubenum;  //普通方式引用场景物体
            GameObject.Find("Canvas").transform.Find("Text_syshu").GetComponent<UnityEngine.UI.Text>().text = string.Format("物体数：{0}", sy);
            if (sy <= 0)
                {
                    GameObject.Find("Main Camera").GetComponent<Sheji>().succseccful = 1;
                }
            // Destroying the block here makes sure it is counted only once; otherwise cubenum
            // would drop again on every later frame.
            Destroy(this.gameObject);
        }

    }
    int sy;
}
