/*
 * Keeps its own score and hate totals and changes them each frame at rates set by bands of
 * controlSlider's value. It clamps the totals to the sliders' ranges and writes them to the
 * sliders. A jump of more than 40 within three seconds of the previous change subtracts penalty,
 * and the slider value sets the AudioSource volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSystem : MonoBehaviour {
    public Slider controlSlider;
    public Slider scoreSlider;
    public Slider hateSlider;
    public float scoreV;
    public float hateV;
    public float upScoreV;
    public float upHateV;
    public float SupScoreV;
    public float SupHateV;
    public AudioSource ongaku;
    public float before;
    public float beforeTime;
    public float penalty;
	// Use this for initialization
	void Start () {
        before = controlSlider.value;
        beforeTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        if (controlSlider.value != before)
        {
            if (Time.time - beforeTime < 3f)
            {
                if (before - controlSlider.value > 40 || before - controlSlider.value < -40)
                {
                    scoreV -= penalty;
                }
            }
            before = controlSlider.value;
            beforeTime = Time.time;
        }
        // Values of 80 to 100 add the up rates per second and 50 to 79 add the SupScoreV and
        // SupHateV rates; lower values only reduce hate.
        if(controlSlider.value >= 80 && controlSlider.value <= 100)
        {
            scoreV += upScoreV * Time.deltaTime;
            hateV += upHateV * Time.deltaTime;
        }
        if (controlSlider.value >= 50 && controlSlider.value <= 79)
        {
            scoreV += SupScoreV * Time.deltaTime;
            hateV += SupHateV * Time.deltaTime;
        }
        if (controlSlider.value >= 40 && controlSlider.value <= 49)
        {
            hateV -= SupHateV * Time.deltaTime;
        }
        if (controlSlider.value >= 0 && controlSlider.value <= 40)
        {
            hateV -= upHateV * Time.deltaTime;
        }
        // Score is only capped at the top, while hate is held within both slider limits.
        if(scoreV >= scoreSlider.maxValue)
        {
            scoreV = scoreSlider.maxValue;
        }
        if(hateV >= hateSlider.maxValue)
        {
            hateV = hateSlider.maxValue;
        }
        if (hateV <= hateSlider.minValue)
        {
            hateV = hateSlider.minValue;
        }
        scoreSlider.value = scoreV;
        hateSlider.value = hateV;
        // A value of 50 gives volume 0.5.
        ongaku.volume = controlSlider.value /100;
	}
}
