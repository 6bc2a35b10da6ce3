/*
 * Runs the main play loop each frame: the onryoSlider value sets music volume and raises or lowers
 * hateSlider, and a jump of more than 40 costs penalty points. High hate, or a small random
 * chance, sends the Friend walking and shows drink or toire for one second. If the friend passes
 * the door while hate is at least 80, the game ends. Once Notes.count reaches 100 without a game
 * over, the score is carried to the result scene through SceneManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    public Slider onryoSlider;
    public Slider onteiSlider;
    public Slider scoreSlider;
    public Slider hateSlider;
    public Friend friend;
    public SceneManager sm;
    public SoundManager som;
    public float point;
    public float hate;
    public OpenDoor door;
    public Animator playerAni;
    public Text gameover;
    public Button btn;
    public bool gameOverFlag;
    public float before;
    public float beforeTime;
    public float penalty;
    public Image asioto;
    public Image drink;
    public Image toire;
    public Image pena;
    public float koeKieruTime;
    public float penaKieruTime;
    public float asiotoTime;
    // Use this for initialization
    void Start()
    {
        before = onryoSlider.value;
        beforeTime = Time.time;
        sm = GameObject.Find("シーンマネージャー").GetComponent<SceneManager>();
        som = GameObject.Find("サウンドマネージャー").GetComponent<SoundManager>();
        som.SetLoop(0, true);
        som.ChangeClip(0, 7);
        som.Play(0);
    }

    // Update is called once per frame
    void Update()
    {
        // Volume is the slider's fraction of its maximum, so a value of 30 out of 100 gives 0.3.
        som.SetVolume(0, onryoSlider.value / onryoSlider.maxValue);
        if(onryoSlider.value >= 50)
        {
            HateUp();
        }
        else
        {
            HateDown();
        }
        // beforeTime is reset on every change, so the two seconds run from the previous change.
        // Example: 20 at 1.0 s, then 70 at 2.5 s, is a change of -50 within 1.5 s, so the penalty
        // applies.
        if(onryoSlider.value != before)
        {
            if(Time.time - beforeTime < 2f)
            {
                if(before - onryoSlider.value > 40 || before - onryoSlider.value < -40)
                {
                    scoreSlider.value = scoreSlider.value - penalty;
                    pena.gameObject.SetActive(true);
                    penaKieruTime = 1;
                }
            }
            before = onryoSlider.value;
            beforeTime = Time.time;
        }
        // Random.Range with ints excludes its maximum, so values 991 to 999 trigger, which is 9 in
        // 1000 per frame. Checking friend.standby keeps a walk that is already underway from being
        // restarted.
        if(hateSlider.value >= 80 || Random.Range(0,1000)>990)
        {
            if (friend.standby)
            {
                friend.FriendStart();
                som.PlayOne(6,1);
                // Values 51 to 99 show drink (49 in 100); the rest show toire.
                if(Random.Range(0, 100) > 50)
                {
                    drink.gameObject.SetActive(true);
                    koeKieruTime = 1;
                }
                else
                {
                    toire.gameObject.SetActive(true);
                    koeKieruTime = 1;
                }
            }
        }
        koeKieruTime -= Time.deltaTime;
        penaKieruTime -= Time.deltaTime;
        if(koeKieruTime < 0)
        {
            drink.gameObject.SetActive(false);
            toire.gameObject.SetActive(false);
        }

        if (penaKieruTime < 0)
        {
            pena.gameObject.SetActive(false);
        }
        // Game over needs the friend between 10 and 15 units past the door and hate at 80 or more.
        // gameOverFlag makes it fire only once.
        if (friend.transform.position.x - 10 > door.transform.position.x)
        {
            if (friend.transform.position.x - 15 < door.transform.position.x && hateSlider.value >= 80 && !gameOverFlag)
            {
                gameOverFlag = true;
                door.Open();
                playerAni.SetBool("Bikkuri",true);
                friend.transform.Rotate(new Vector3(0, 90, 0));
                friend.Stop();
                btn.gameObject.SetActive(true);
                gameover.enabled = true;
                som.PlayOne(0, 1f);
                som.PlayOne(2, 1f);
            }
        }
        // SceneManager.Load resets Notes.count to zero when the next scene is loaded.
        if (Notes.count >= 100 && !gameOverFlag)
        {
            sm.Change("リザルト", scoreSlider.value);
        }
    }

    /// <summary>
    /// Hate rises by hate times the volume fraction per second, so hate 10 at a value of 75 out of
    /// 100 adds 7.5 per second.
    /// </summary>
    void HateUp()
    {
        hateSlider.value = hateSlider.value+hate * onryoSlider.value / onryoSlider.maxValue * Time.deltaTime;
    }
    /// <summary>
    /// Hate falls faster the quieter the singing is, so hate 10 at a value of 20 out of 100 removes
    /// 8 per second.
    /// </summary>
    void HateDown()
    {
        hateSlider.value = hateSlider.value-hate * (onryoSlider.maxValue - onryoSlider.value) / onryoSlider.maxValue * Time.deltaTime;
    }
    
    /// <summary>
    /// Louder singing earns more per hit, so point 2 at a value of 50 out of 100 adds 1.
    /// </summary>
    public void ScoreUP()
    {
        scoreSlider.value = scoreSlider.value + point * onryoSlider.value / onryoSlider.maxValue;
        som.PlayOne(5, 1f);
    }
    public void PushButton()
    {
        sm.Change("タイトル");
    }
}
