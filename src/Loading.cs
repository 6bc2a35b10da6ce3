using UnityEngine;

public class Loading : MonoBehaviour {
    public SceneManager sm;
	// Use this for initialization
	void Start () {
        sm = GameObject.Find("シーンマネージャー").GetComponent<SceneManager>();
        sm.Load();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
