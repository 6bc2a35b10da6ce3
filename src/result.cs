/*
 * Shows the score kept in SceneManager and a message chosen by the score's range. It plays clip 1
 * once and stops channel 0, and its button loads the next scene through SceneManager.Change.
 */
using UnityEngine;
using UnityEngine.UI;
public class result : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        sm = GameObject.Find("シーンマネージャー").GetComponent<SceneManager>();
        comment(sm.score);
        // Adding the float to string.Empty turns the score into text.
        score.text = string.Empty + sm.score;
        som = GameObject.Find("サウンドマネージャー").GetComponent<SoundManager>();
        som.PlayOne(1, 1);
        som.Stop(0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The ranges are 20 wide with the lower bound included, so 45 picks the 40 to 60 message and
    /// any score of 80 or more picks the last one. A negative score matches no range and leaves tx
    /// unchanged.
    /// </summary>
    void comment(float score)
    {
        if (0 <= score && score < 20)
        {
            tx.text = "あなた…どうして歌が上手になりたいふりをしているのですか？本当に歌が上手くなりたいと思うのであれば他者の目を気にしてはいけないのです！( ｰ`дｰ´)ｷﾘｯ";
        }
        if (20 <= score && score < 40)
        {
            tx.text = "とても心に響きました…響きすぎて満たされていた心のグラスが割れてしまうほどにね…";
        }
        if (40 <= score && score < 60)
        {
            tx.text = "君の歌声はジャイ〇ンと互角ぐらいだねｗもう一度出直してきなよぉｱｰｯﾋｬﾋｬﾋｬｰΨ(ﾟ∀ﾟ )Ψ(ﾟ∀ﾟ)Ψ(　ﾟ∀ﾟ)Ψｱｰｯﾋｬﾋｬﾋｬｰ";
        }
        if (60 <= score && score < 80)
        {
            tx.text = "音痴にしてはよくやったとほめてやりたいところだぁ…だが可能性は感じる…君はまだ上を目指せるぞ( ´,_ゝ`)ﾌﾟｯ";
        }
        if (score >= 80)
        {
            tx.text = "おめでとう　それしか言う言葉が見当たらない…なんて言うと思ったかァ！こんなゲームで高得点とるよりも現実のカラオケで頑張りなァ！";
        }
    }
    public void PushButton()
    {
        sm.Change("タイトル");
    }

    public Text tx;
    public Text score;
    public float a;
    public SceneManager sm;
    public SoundManager som;
}
