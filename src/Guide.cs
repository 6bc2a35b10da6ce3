/*
 * Moves an emitter up and down between the y positions of zyougen and kagen at 50 units per
 * second. Every interval seconds it spawns a copy of notes onto the canvas. At first its direction
 * flips every changeDistance seconds; once randam is set, each frame instead has a small chance to
 * flip it.
 */
using UnityEngine;

public class Guide : MonoBehaviour
{
    public GameObject notes;
    public RectTransform canvas;
    RectTransform rt;
    public float interval;
    float intervalCount;
    public RectTransform zyougen;
    public RectTransform kagen;
    bool guideUp = true;
    public bool randam;
    public float changeDistance;
    float defaultTime;
    float startTime;
    public float changRandomTime;
    // Use this for initialization
    void Start()
    {
        rt = GetComponent<RectTransform>();
        defaultTime = Time.time;
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        intervalCount += Time.deltaTime;
        if (intervalCount > interval)
        {
            Shoot();
            // intervalCount is set to zero rather than reduced by interval, so the extra time past
            // the interval is dropped.
            intervalCount = 0;
        }
        if (!randam)
        {
            // When guideUp is set but the upper limit has been reached, the else branch steps it
            // down, so it hovers just under zyougen until the direction flips.
            if (guideUp && rt.position.y < zyougen.position.y)
            {
                Up();
            }
            else if (rt.position.y > kagen.position.y)
            {
                Down();
            }
            if (Time.time - defaultTime > changeDistance)
            {
                if (guideUp)
                {
                    guideUp = false;
                }
                else
                {
                    guideUp = true;
                }
                defaultTime = Time.time;
            }
            // Random mode starts changRandomTime seconds after this game's start.
            if (Time.time - startTime > changRandomTime)
            {
                randam = true;
            }
        }
        else
        {
            if (guideUp && rt.position.y < zyougen.position.y)
            {
                Up();
            }
            else if (rt.position.y > kagen.position.y)
            {
                Down();
            }
            // Values 96 to 99 pass, which is 4 in 100 per frame, and an extra Up step follows the
            // flip whichever way it went.
            if(Random.Range(0, 100)>95)
            {
                if (guideUp)
                {
                    guideUp = false;
                }
                else
                {
                    guideUp = true;
                }
                Up();
            }
        }
    }

    [ContextMenu("shoot")]
    void Shoot()
    {
        // The local position is passed as a world position; SetParent with worldPositionStays
        // false then keeps those values as local ones, so the note appears at the guide's local
        // spot inside canvas.
        GameObject generate = Instantiate(notes, rt.localPosition, rt.localRotation) as GameObject;
        generate.GetComponent<RectTransform>().SetParent(canvas,false);
    }
    [ContextMenu("up")]
    void Up()
    {
        rt.localPosition = new Vector3(rt.localPosition.x, rt.localPosition.y + 50 * Time.deltaTime,rt.localPosition.z);
    }
    [ContextMenu("down")]
    void Down()
    {
        rt.localPosition = new Vector3(rt.localPosition.x, rt.localPosition.y - 50 * Time.deltaTime, rt.localPosition.z);
    }
}
