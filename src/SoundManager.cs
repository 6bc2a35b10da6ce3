/*
 * Treats the AudioSource components on its object as channels indexed by order. They are gathered
 * in Start, so callers need Start to have run first.
 */
using UnityEngine;
public class SoundManager : SingletonMonoBehaviour<SoundManager> {

    
    public AudioClip[] audioList;
    public AudioSource[] audio;
	// Use this for initialization
	void Start () {
        audio = GetComponents<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Play(int n)
    {
        audio[n].Play();
    }
    public void ChangeClip(int n,int m)
    {
        audio[n].clip = audioList[m];
    }
    public void SetLoop(int n,bool b)
    {
        audio[n].loop = b;
    }
    public void SetVolume(int n,float f)
    {
        if (f > 1)
        {
            f = 1;
        }
        audio[n].volume = f;
    }
    public void Stop(int n)
    {
        audio[n].Stop();
    }
    /// <summary>
    /// One-shots always go through source 2 whatever n is; n picks the clip, and f, capped at 1,
    /// sets the volume.
    /// </summary>
    public void PlayOne(int n,float f)
    {
        if (f > 1)
        {
            f = 1;
        }
        audio[2].PlayOneShot(audioList[n],f);
    }
}
