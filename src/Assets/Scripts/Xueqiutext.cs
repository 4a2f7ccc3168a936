using UnityEngine;

public class Xueqiutext : MonoBehaviour
{

    float speed = 0.2f;
    float timer = 0;
    float time = 2;  //2秒后销毁

    // Use this for initialization
    void Start()
    {
        transform.Translate(0, 0, -2);
    }

    // Update is called once per frame
    void Update()
    {
        Scroll();
    }

    //物体上移
    void Scroll()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
        timer += Time.deltaTime;
        // Each frame re-requests removal. At 0.2 units per second the object rises about 0.4
        // before going.
        Destroy(this.gameObject, time);
    }

}
