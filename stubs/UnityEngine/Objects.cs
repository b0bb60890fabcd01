// Stand-in for the Unity engine: objects, components, colliders, rendering data, camera and sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's null rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal Object Copy() => (Object)MemberwiseClone();

        // Copies the whole object with all its components and their field values.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.components.Clear();
            foreach (Component component in source.components)
            {
                var clone = (Component)component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            copy.transform = (Transform)copy.components[0];
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        // Carried out at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.doomed.Add(obj);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        // A new object joins the scene; Engine.Prefab keeps one out of it.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);

        // The scripts only translate unrotated bullets, so local and world axes agree.
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The box: the position plus and minus half the absolute localScale.
        float Min(int i) => transform.position[i] - Math.Abs(transform.localScale[i]) / 2;
        float Max(int i) => transform.position[i] + Math.Abs(transform.localScale[i]) / 2;

        internal bool Overlaps(Collider other) => Enumerable.Range(0, 3).All(i => Min(i) < other.Max(i) && other.Min(i) < Max(i));

        // How far along the ray it enters the box; infinity where it misses.
        internal float Enter(Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0)
                {
                    if (origin[i] < Min(i) || origin[i] > Max(i))
                    {
                        return float.PositiveInfinity;
                    }
                    continue;
                }
                float a = (Min(i) - origin[i]) / direction[i], b = (Max(i) - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest enabled collider in the scene that the ray enters within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (Collider collider in Engine.Colliders())
            {
                float distance = collider.Enter(origin, direction);
                if (distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        bool own;
        public Material sharedMaterial;

        // As in Unity, reading material gives this renderer its own copy of a shared one.
        public Material material
        {
            get
            {
                if (!own)
                {
                    sharedMaterial = (Material)sharedMaterial.Copy();
                    own = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                own = false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    // Always orthographic, as the game's camera is.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1600, pixelHeight = 900;
        public float aspect => (float)pixelWidth / pixelHeight;

        public static Camera main => Engine.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Starts at the world point under the pixel on the camera's plane and points along +z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float height = 2 * orthographicSize;
            var offset = new Vector3((position.x / pixelWidth - 0.5f) * height * aspect, (position.y / pixelHeight - 0.5f) * height, 0);
            return new Ray { origin = transform.position + offset, direction = new Vector3(0, 0, 1) };
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // No sound device is used: the printed line is the sound.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float startTime = float.NegativeInfinity;

        public bool isPlaying => clip != null && Time.time - startTime < clip.length;

        public void Play()
        {
            startTime = Time.time;
            MonoBehaviour.print("playing " + clip.name);
        }
    }
}
