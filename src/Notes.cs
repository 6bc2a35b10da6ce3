/*
 * Slides the note along x at speed units per second and destroys it once it is more than distance
 * from its start on either side. It then adds to the shared static count, which GamePlay checks
 * against 100.
 */
using UnityEngine;

public class Notes : MonoBehaviour
{
    RectTransform rt;
    public float speed;
    public float distance;
    float defaultX;
    public static int count;
    // Use this for initialization
    void Start()
    {
        rt = GetComponent<RectTransform>();
        defaultX = rt.localPosition.x;
    }

    // Update is called once per frame
    void Update()
    {
        rt.localPosition = new Vector3(rt.localPosition.x + Time.deltaTime * speed, rt.localPosition.y, rt.localPosition.z);
        if(rt.localPosition.x > defaultX+distance || rt.localPosition.x < defaultX-distance)
        {
            Destroy(this.gameObject);
            count++;
        }
    }
}
