using UnityEngine;
using UnityEngine.UI;
public class Tenten : MonoBehaviour
{
    Text text;
    public float interval;
    float intervalCount;
    float textCount;
    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each interval tick adds one dot until four are shown, and the next tick clears the text.
        // The text therefore cycles through five states, from empty to four dots.
        intervalCount += Time.deltaTime;
        if (intervalCount > interval)
        {
            if (textCount >= 4)
            {
                text.text = string.Empty; textCount = 0;
            }
            else
            {
                text.text += "."; textCount++;
            }
            intervalCount = 0;
        }
    }
}
