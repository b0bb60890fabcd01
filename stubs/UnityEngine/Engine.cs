// Stand-in for the Unity engine: the scene, the frame loop that sends the scripts their messages,
// and scene loading. A host (the example or a test) builds the scene and calls Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // The scene's live objects in the order they were made; prefabs stay out of it.
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static GameObject underMouse;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // An object kept out of the scene: no Start, no Update, no hits.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        internal static IEnumerable<Collider> Colliders() => scene.SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled);

        // One frame: Start where due, trigger and mouse messages, Update, then destroys and scene loads.
        public static void Frame()
        {
            MonoBehaviour[] behaviours = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }

            Collider[] colliders = Colliders().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider other in colliders)
                {
                    if (other != trigger && !now.Contains((other, trigger)) && trigger.Overlaps(other) && now.Add((trigger, other)) && !touching.Contains((trigger, other)))
                    {
                        Send(trigger.gameObject, "OnTriggerEnter", other);
                        Send(other.gameObject, "OnTriggerEnter", trigger);
                    }
                }
            }
            touching = now;

            Camera camera = Camera.main;
            GameObject under = null;
            if (camera != null)
            {
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray.origin, ray.direction, out RaycastHit hit, float.MaxValue))
                {
                    under = hit.transform.gameObject;
                }
            }
            if (!ReferenceEquals(under, underMouse))
            {
                if (underMouse != null)
                {
                    Send(underMouse, "OnMouseExit");
                }
                if (under != null)
                {
                    Send(under, "OnMouseEnter");
                }
                underMouse = under;
            }
            if (under != null)
            {
                Send(under, "OnMouseOver");
            }

            foreach (MonoBehaviour behaviour in behaviours)
            {
                Send(behaviour, "Update");
            }

            if (SceneManager.loading != null)
            {
                doomed.AddRange(scene);
            }
            foreach (Object obj in doomed)
            {
                obj.destroyed = true;
                if (obj is GameObject gameObject)
                {
                    scene.Remove(gameObject);
                    gameObject.components.ForEach(c => c.destroyed = true);
                }
            }
            doomed.Clear();
            SceneManager.Activate();
            Input.down.Clear();
            Input.mouseDown = false;
            Time.time += Time.deltaTime;
        }

        static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(behaviour, message, args);
            }
        }

        // Finds the message by name, private or not, as Unity does; a script's exception is logged and
        // the frame goes on.
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null || !behaviour.enabled || behaviour.destroyed)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;
        internal static string loading;

        public static Scene GetActiveScene() => active;

        // At the end of the frame every object of the scene is destroyed and the named scene becomes
        // the active one, for the host to build.
        public static void LoadScene(string sceneName) => loading = sceneName;

        internal static void Activate()
        {
            if (loading != null)
            {
                active.name = loading;
                loading = null;
            }
        }
    }
}
