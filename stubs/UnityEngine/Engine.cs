// A stand-in for the Unity engine, written for this project: the frame loop. The host (example/)
// puts objects into the scene and runs frames; the rest is what the engine does between them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame in this order: Start for new scripts, physics moved by the whole frame length
    /// (Unity uses fixed steps), Update, due coroutines, removal of destroyed objects, then any
    /// waiting scene load.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Action sceneToLoad;
        static bool inFrame;
        internal static bool quitting;
        internal static double time;

        /// <summary>
        /// Puts an object into the scene (host only).
        /// </summary>
        public static void Add(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        /// <summary>
        /// Runs one frame of the given length. Returns false when the game called Application.Quit.
        /// </summary>
        public static bool Step(float deltaTime)
        {
            inFrame = true;
            time += deltaTime;
            List<Component> present = scene.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList<Component>();

            foreach (Component component in present.Where(c => !c.started))
            {
                if (!Alive(component.gameObject)) continue;
                component.started = true;
                Send(component, "Start");
            }

            Physics(deltaTime);

            foreach (Component component in present.Where(c => c.started))
            {
                if (Alive(component.gameObject)) Send(component, "Update");
            }

            foreach (Routine routine in routines.ToList())
            {
                // A routine whose object is inactive is only skipped here and resumes if the
                // object becomes active again, whereas Unity stops it.
                if (routine.wake > time + 1e-5 || !Alive(routine.owner.gameObject)) continue;
                if (!Advance(routine)) routines.Remove(routine);
            }

            foreach (GameObject go in scene.Where(go => go.destroyed).ToList())
            {
                Remove(go);
            }
            Input.Release();
            inFrame = false;
            if (sceneToLoad != null)
            {
                Action build = sceneToLoad;
                sceneToLoad = null;
                Load(build);
            }

            bool running = !quitting;
            quitting = false;
            return running;
        }

        internal static bool Alive(GameObject go)
        {
            return go.inScene && go.activeSelf && !go.destroyed;
        }

        /// <summary>
        /// Done at once outside a frame, at the end of the frame inside one.
        /// </summary>
        internal static void LoadScene(Action build)
        {
            if (inFrame) sceneToLoad = build;
            else Load(build);
        }

        static void Load(Action build)
        {
            foreach (GameObject go in scene.ToList())
            {
                Remove(go);
            }
            build();
        }

        static void Remove(GameObject go)
        {
            go.inScene = false;
            scene.Remove(go);
            routines.RemoveAll(r => r.owner.gameObject == go);
            contacts.RemoveWhere(pair => pair.Item1.gameObject == go || pair.Item2.gameObject == go);
        }

        static void Physics(float deltaTime)
        {
            List<GameObject> alive = scene.Where(Alive).ToList();
            foreach (Rigidbody2D body in alive.Select(go => go.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                Vector2 position = body.position;
                body.position = new Vector2(position.x + body.velocity.x * deltaTime, position.y + body.velocity.y * deltaTime);
            }

            List<Collider2D> colliders = alive.Select(go => go.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j])) touching.Add((colliders[i], colliders[j]));
                }
            }

            // Any two overlapping colliders get trigger messages here, while Unity also needs a
            // Rigidbody2D and a trigger collider in the pair.
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !contacts.Contains(pair)))
            {
                Trigger(a, b, "OnTriggerEnter2D");
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Where(pair => !touching.Contains(pair)))
            {
                Trigger(a, b, "OnTriggerExit2D");
            }
            contacts = touching;
        }

        static void Trigger(Collider2D a, Collider2D b, string message)
        {
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                foreach (Component component in self.gameObject.components.ToList())
                {
                    if (Alive(self.gameObject)) Send(component, message, other);
                }
            }
        }

        /// <summary>
        /// Messages are found by name, private or not.
        /// </summary>
        static void Send(Component component, string message, params object[] arguments)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine)) routines.Add(routine);
        }

        /// <summary>
        /// Runs the routine up to its next yield, a WaitForSeconds.
        /// </summary>
        static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext()) return false;
            // Only WaitForSeconds can be yielded here; Unity also accepts null and its other yield
            // instructions.
            routine.wake = time + ((WaitForSeconds)routine.body.Current).seconds;
            return true;
        }
    }
}
