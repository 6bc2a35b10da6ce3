// Stand-in for the Unity engine's host, written for this project: the build list, the frame loop,
// scene loading, 2D collisions, and the player that reads typed commands and prints what a user
// would see and hear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static (string name, Action build)[] scenes;
        public static string scene;
        internal static string next;
        internal static List<GameObject> doomed = new List<GameObject>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>Starts afresh with no objects, at time 0, with this build list.</summary>
        public static void Boot((string name, Action build)[] buildList)
        {
            scenes = buildList;
            GameObject.all.ForEach(g => g.destroyed = true);
            GameObject.all.Clear();
            doomed.Clear();
            touching.Clear();
            scene = next = null;
            Time.time = 0;
        }

        /// <summary>A prefab: an object that is not in the scene, to be cloned by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            GameObject.all.Remove(prefab);
            return prefab;
        }

        /// <summary>Builds the scene that LoadLevel stored, in place of every object not kept on load.</summary>
        public static void Load()
        {
            if (next == null) return;
            GameObject.all.ForEach(g => g.destroyed |= !g.keep);
            GameObject.all.RemoveAll(g => g.destroyed);
            scene = next;
            next = null;
            scenes.First(s => s.name == scene).build();
            GameObject.all.ForEach(g => g.transform.moved = false);
        }

        public static void Frame()
        {
            var objects = GameObject.all.ToArray();
            foreach (var b in Behaviours(objects).Where(b => !b.started).ToArray())
            {
                b.started = true;
                // Only Start, Update and OnCollisionEnter2D are ever called; Awake, OnEnable,
                // FixedUpdate, LateUpdate and Unity's other messages never run here.
                Call(b, "Start");
            }
            foreach (var b in Behaviours(objects)) if (b.started) Call(b, "Update");
            Collide();
            doomed.ForEach(g => g.destroyed = true);
            doomed.Clear();
            GameObject.all.RemoveAll(g => g.destroyed);
            Input.down = null;
            Time.time += Time.deltaTime;
            Load();
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject[] objects) =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled);

        static void Call(MonoBehaviour b, string method, params object[] args) => b.GetType().GetMethod(method, Members)?.Invoke(b, args);

        /// <summary>Boxes that start to overlap this frame send OnCollisionEnter2D both ways.</summary>
        static void Collide()
        {
            var boxes = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider2D>()).ToArray();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Overlap is judged from centres and sizes alone, ignoring rotation and
                    // needing no Rigidbody2D, whereas Unity sends OnCollisionEnter2D only when a
                    // Rigidbody2D is involved.
                    if (Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Hit(a, b);
                        Hit(b, a);
                    }
                }
            touching = now;
        }

        static void Hit(BoxCollider2D box, BoxCollider2D other)
        {
            foreach (var b in box.GetComponents<MonoBehaviour>()) Call(b, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
        }

        /// <summary>Reads commands from standard input until it ends, printing the game after each.</summary>
        public static void Play()
        {
            Console.Write(Show());
            for (string line; (line = Console.ReadLine()) != null;)
            {
                if (line.Trim() == "") continue;
                try { Console.Write("> " + line + "\n" + Do(line)); }
                catch (Exception e) { Console.WriteLine("cannot do '" + line + "': " + (e.InnerException ?? e).Message); }
            }
        }

        /// <summary>wait SECONDS, click, set OBJECT VALUE, key KEYCODE, menu OBJECT ITEM.</summary>
        public static string Do(string line)
        {
            var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (word[0])
            {
                case "wait":
                    for (int n = (int)Math.Round(float.Parse(word[1]) / Time.deltaTime); n > 0; n--) Frame();
                    return Show();
                case "click":
                    GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Button>()).First().onClick.Invoke();
                    break;
                case "set":
                    GameObject.Find(word[1]).GetComponent<Slider>().value = float.Parse(word[2]);
                    break;
                case "key":
                    Input.down = Enum.Parse<KeyCode>(word[1]);
                    break;
                case "menu":
                    // An editor menu item runs at once, outside the frame loop.
                    foreach (var b in GameObject.Find(word[1]).GetComponents<MonoBehaviour>())
                        foreach (var m in b.GetType().GetMethods(Members))
                            if (m.GetCustomAttribute<ContextMenu>()?.menuItem == word[2]) m.Invoke(b, null);
                    return Show();
                default:
                    throw new ArgumentException("the commands are wait SECONDS, click, set OBJECT VALUE, key KEYCODE, menu OBJECT ITEM");
            }
            Frame();
            return Show();
        }

        /// <summary>The scene, the time, and what each active object shows and plays.</summary>
        public static string Show()
        {
            var s = new StringBuilder($"[{scene}] time {Time.time:0.00}\n");
            foreach (var g in GameObject.all.Where(g => g.activeInHierarchy))
            {
                var sources = g.GetComponents<AudioSource>();
                foreach (var c in g.components)
                    switch (c)
                    {
                        case Slider x: s.Append($"  slider {g.name} {x.value:0.##}\n"); break;
                        case Text x when x.enabled: s.Append($"  text {g.name}: {x.text}\n"); break;
                        case Image x when x.enabled: s.Append($"  image {g.name}\n"); break;
                        case Button x: s.Append($"  button {g.name}\n"); break;
                        case Animator x: foreach (var v in x.bools) s.Append($"  animator {g.name} {v.Key}={v.Value}\n"); break;
                        case AudioSource x:
                            s.Append($"  audio {g.name} #{Array.IndexOf(sources, x)}: {x.clip?.name ?? "no clip"}, volume {x.volume:0.##}{(x.loop ? ", loop" : "")}{(x.isPlaying ? ", playing" : "")}\n");
                            x.shots.ForEach(shot => s.Append($"  one-shot {shot}\n"));
                            x.shots.Clear();
                            break;
                    }
                var t = g.transform;
                if (t.moved) s.Append($"  {g.name} at {t.position}{(t.euler.Equals(new Vector3()) ? "" : " turned " + t.euler)}\n");
            }
            return s.ToString();
        }
    }
}
