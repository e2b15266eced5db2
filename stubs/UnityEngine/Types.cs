// Stand-in for the Unity engine's value types, sprites, bodies, colliders, camera, animator and
// audio (not Unity's code). Nothing is drawn or heard: each keeps the state the game sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Vector2 size = new Vector2(1, 1);
        public Color color = Color.white;
        public Bounds bounds { get { return new Bounds { size = size }; } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 position { get { return transform.position; } set { transform.position = value; } }
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>An axis-aligned box around its object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        Vector2 own_size = new Vector2(1, 1);
        /// <summary>The size follows the SpriteRenderer's on the same object.</summary>
        public bool autoTiling;

        public Vector2 size
        {
            get { return autoTiling ? GetComponent<SpriteRenderer>().size : own_size; }
            set { own_size = value; }
        }
    }

    public class Collision2D
    {
    }

    /// <summary>The one orthographic camera, at the origin.</summary>
    public class Camera
    {
        public static Camera main = new Camera();
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half_width = orthographicSize * Screen.width / Screen.height;
            return new Vector3((position.x * 2 / Screen.width - 1) * half_width, (position.y * 2 / Screen.height - 1) * orthographicSize, position.z);
        }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    /// <summary>
    /// Keeps its parameters. Standing in for the clips, events (seconds after the object is
    /// activated, method name) are sent once each by SendMessage as scaled time passes.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly List<(float time, string method)> events = new List<(float time, string method)>();
        Dictionary<string, bool> values = new Dictionary<string, bool>();
        bool running;
        float elapsed;
        int next;

        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { return values.TryGetValue(name, out bool value) && value; }
        public void SetTrigger(string name) { values[name] = true; }

        internal override void cloned()
        {
            values = new Dictionary<string, bool>(values);
            running = false;
        }

        internal void step(bool active)
        {
            if (!active)
            {
                running = false;
                return;
            }
            if (!running)
            {
                running = true;
                elapsed = 0;
                next = 0;
            }
            elapsed += Time.deltaTime;
            while (next < events.Count && events[next].time <= elapsed)
            {
                gameObject.SendMessage(events[next++].method, null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing; keeps what was last played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public AudioClip last_played;

        public void Play() { last_played = clip; }
        public void PlayOneShot(AudioClip clip) { last_played = clip; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
