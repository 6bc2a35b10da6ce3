using UnityEngine;

/// <summary>
/// Return loads the scene whose build index is nextScene, once per key press.
/// </summary>
public class CangeScenes : MonoBehaviour
{
    public int nextScene;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Application.LoadLevel(nextScene);
        }
    }
}
