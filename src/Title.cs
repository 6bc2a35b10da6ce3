using UnityEngine;

/// <summary>
/// Loops clip 4 on source 0 and moves to the 説明 scene when the button is pressed.
/// </summary>
public class Title : MonoBehaviour {
	// Use this for initialization
	void Start () {
        sm = GameObject.Find("シーンマネージャー").GetComponent<SceneManager>();
        som = GameObject.Find("サウンドマネージャー").GetComponent<SoundManager>();
        som.SetLoop(0, true);
        som.ChangeClip(0, 4);
        som.Play(0);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void PushButton()
    {
        sm.Change("説明");
    }
    public SceneManager sm;
    public SoundManager som;
}
