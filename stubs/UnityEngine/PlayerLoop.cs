// Stand-in for Unity's player loop: runs a scene 50 frames a second (Awake, Start, Update, animation
// events, coroutines, delayed Destroy, and OnApplicationQuit at the end) and takes a player's commands,
// one a line, in the next frame once the active scripts have had Awake and Start.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.UI;

namespace UnityEngine
{
    public class PlayerLoop
    {
        internal static PlayerLoop current;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        readonly GameObject[] roots;
        readonly ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
        readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        double holdUntil;
        public bool quit;

        public PlayerLoop(params GameObject[] roots)
        {
            this.roots = roots;
            current = this;
            Time.now = 0;
        }

        /// <summary>Runs the scene in real time on the commands read from input, until quit or the end of input.</summary>
        public static void Run(TextReader input, params GameObject[] roots)
        {
            PlayerLoop loop = new PlayerLoop(roots);
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    loop.Command(line);
                }
                loop.Command("quit");
            }) { IsBackground = true }.Start();
            Stopwatch clock = Stopwatch.StartNew();
            for (long frame = 1; !loop.quit; frame++)
            {
                loop.Frame();
                Thread.Sleep(Math.Max(0, (int)(frame * 20 - clock.ElapsedMilliseconds)));
            }
        }

        public void Command(string line)
        {
            commands.Enqueue(line);
        }

        public void Frame()
        {
            // Awake runs here, at the start of the next frame, for scripts whose object is active.
            // Unity instead calls it at AddComponent or on activation, so here a script added or
            // activated mid-frame waits.
            foreach (MonoBehaviour m in All<MonoBehaviour>().Where(m => !m.awoken))
            {
                if (m.gameObject.activeInHierarchy)
                {
                    m.awoken = true;
                    Call(m, "Awake");
                }
            }
            foreach (MonoBehaviour m in All<MonoBehaviour>().Where(m => m.awoken && !m.started))
            {
                m.started = true;
                Call(m, "Start");
            }
            if (Time.now >= holdUntil && commands.TryDequeue(out string line))
            {
                Execute(line);
            }
            if (quit)
            {
                return;
            }
            foreach (MonoBehaviour m in All<MonoBehaviour>())
            {
                if (m.gameObject.activeInHierarchy)
                {
                    Call(m, "Update");
                }
            }
            foreach (Behaviour b in All<Behaviour>())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    b.Tick();
                }
            }
            foreach (var c in coroutines.Where(c => c.at <= Time.now).ToList())
            {
                coroutines.Remove(c);
                if (c.owner.gameObject.activeInHierarchy)
                {
                    Resume(c.owner, c.routine);
                }
            }
            foreach (var d in destroys.Where(d => d.at <= Time.now).ToList())
            {
                destroys.Remove(d);
                Object.Destroy(d.obj);
            }
            Input.pressed = KeyCode.None;
            // Time advances a fixed 0.02 s per frame, whatever real time passed, unlike Unity's
            // measured frame time.
            Time.now += Time.deltaTime;
        }

        /// <summary>Ends the run: OnApplicationQuit on every script, then the PlayerPrefs are saved.</summary>
        public void Quit()
        {
            quit = true;
            foreach (MonoBehaviour m in All<MonoBehaviour>().Where(m => m.awoken))
            {
                Call(m, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        internal void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yield other than WaitForSeconds, including a nested coroutine, just resumes
                // when the coroutine list is next due; Unity would wait for the nested routine to
                // finish. A coroutine started during Update that yields null is resumed later in
                // that same frame, because its time is already due.
                coroutines.Add((owner, routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal void Later(Object obj, float t)
        {
            destroys.Add((obj, Time.now + t));
        }

        internal static void Call(MonoBehaviour m, string name)
        {
            if (!methods.TryGetValue((m.GetType(), name), out MethodInfo method))
            {
                method = methods[(m.GetType(), name)] = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            }
            method?.Invoke(m, null);
        }

        /// <summary>The components of type T on the active objects of the scene, in hierarchy order.</summary>
        List<T> All<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject root in roots)
            {
                Collect(root, found);
            }
            return found;
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (go.activeSelf && !go.destroyed)
            {
                found.AddRange(go.components.OfType<T>());
                foreach (Transform child in go.transform.children.ToList())
                {
                    Collect(child.gameObject, found);
                }
            }
        }

        /// <summary>Finds an object by its path of names from a root, such as 主界面/开战; a name that
        /// several siblings share takes #N for the Nth of them.</summary>
        public GameObject Find(string path)
        {
            IEnumerable<GameObject> level = roots;
            GameObject go = null;
            foreach (string part in path.Split('/'))
            {
                string[] p = part.Split('#');
                go = level.Where(g => g.name == p[0] && !g.destroyed).Skip(p.Length > 1 ? int.Parse(p[1]) - 1 : 0).FirstOrDefault();
                if (go == null)
                {
                    return null;
                }
                level = go.transform.children.Select(t => t.gameObject);
            }
            return go;
        }

        void Execute(string line)
        {
            string[] w = line.Trim().Split(' ', 3);
            GameObject go = w.Length > 1 ? Find(w[1]) : null;
            switch (w[0])
            {
                case "show":
                    if (w.Length == 1)
                    {
                        foreach (GameObject root in roots)
                        {
                            Show(root, root.name);
                        }
                        return;
                    }
                    if (go != null && go.activeInHierarchy)
                    {
                        Show(go, w[1]);
                        return;
                    }
                    break;
                case "click":
                    Button button = Get<Button>(go);
                    if (button != null && button.interactable)
                    {
                        button.onClick.Invoke();
                        return;
                    }
                    break;
                case "type":
                    InputField field = Get<InputField>(go);
                    if (field != null && field.interactable)
                    {
                        field.text = w.Length > 2 ? w[2] : "";
                        return;
                    }
                    break;
                case "toggle":
                    Toggle toggle = Get<Toggle>(go);
                    if (toggle != null && w.Length > 2 && (w[2] == "on" || w[2] == "off"))
                    {
                        toggle.isOn = w[2] == "on";
                        return;
                    }
                    break;
                case "slide":
                    Slider slider = Get<Slider>(go);
                    if (slider != null && w.Length > 2 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                    {
                        slider.value = value;
                        return;
                    }
                    break;
                case "key":
                    if (w.Length > 1 && Enum.TryParse(w[1], out Input.pressed))
                    {
                        return;
                    }
                    break;
                case "wait":
                    if (w.Length > 1 && double.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                    {
                        holdUntil = Time.now + seconds;
                        return;
                    }
                    break;
                case "quit":
                    Quit();
                    return;
            }
            Console.WriteLine("can't do: " + line);
        }

        static T Get<T>(GameObject go) where T : Component
        {
            return go != null && go.activeInHierarchy ? go.GetComponent<T>() : null;
        }

        static void Show(GameObject go, string path)
        {
            if (!go.activeSelf)
            {
                return;
            }
            string line = path;
            foreach (Component c in go.components)
            {
                line += c switch
                {
                    Text t => " \"" + t.text + "\"" + (t.color.Equals(Color.black) ? "" : " " + t.color),
                    Button b => b.interactable ? " [button]" : " [button, disabled]",
                    Toggle t => t.isOn ? " [on]" : " [off]",
                    Slider s => " [" + s.value.ToString(CultureInfo.InvariantCulture) + "]",
                    InputField f => f.interactable ? " [input]" : " [input, locked]",
                    Image i => " <" + i.sprite?.name + ">",
                    AudioSource a => " [volume " + a.volume.ToString(CultureInfo.InvariantCulture) + "]",
                    _ => ""
                };
            }
            Console.WriteLine(line);
            foreach (Transform child in go.transform.children.ToList())
            {
                List<Transform> same = go.transform.children.Where(t => t.gameObject.name == child.gameObject.name).ToList();
                Show(child.gameObject, path + "/" + child.gameObject.name + (same.Count > 1 ? "#" + (same.IndexOf(child) + 1) : ""));
            }
        }
    }
}
