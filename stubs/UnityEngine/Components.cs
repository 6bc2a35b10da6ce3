// Stand-in for the Unity engine, written for this project: sound, animation and 2D collision components.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        internal List<string> shots = new List<string>();
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// PlayOneShot only records the clip's name and scale for the printout, where Unity plays
        /// the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => shots.Add(clip.name + " at " + volumeScale);
    }

    public class Animator : Behaviour
    {
        internal SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
