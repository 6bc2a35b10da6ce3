using UnityEngine;

/// <summary>
/// SceneControlClass
/// </summary>
public class SceneManager : SingletonMonoBehaviour<SceneManager>
{
    public float score;
    string next;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Stores the target and loads the loading scene first; its Loading script then calls Load.
    /// </summary>
    public void Change(string n)
    {
        next = n;
        Application.LoadLevel("ローディング");
    }
    public void Change(string n, float s)
    {
        next = n;
        score = s;
        Application.LoadLevel("ローディング");
    }
    /// <summary>
    /// Resets the shared note count so a new round starts from 0.
    /// </summary>
    public void Load()
    {
        Application.LoadLevel(next);
        Notes.count = 0;
    }
}
