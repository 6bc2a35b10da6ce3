using UnityEngine;

public class Setumei : MonoBehaviour {
    public SceneManager sm;
    public SoundManager som;
	// Use this for initialization
	void Start () {
        sm = GameObject.Find("シーンマネージャー").GetComponent<SceneManager>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Goes through the loading scene to the game scene.
    /// </summary>
    public void PushButton()
    {
        sm.Change("ゲームプレイ");
    }
}
