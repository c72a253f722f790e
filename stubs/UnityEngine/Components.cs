// Stand-in for the Unity engine's built-in components (UnityEngine): Camera, renderers, 2D box
// colliders, Animator, audio and TextMesh. Not Unity's code: nothing is drawn or heard; each keeps
// the state that the scripts set and read.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>Orthographic: the screen's height spans twice orthographicSize in world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                c.y + (position.y - Screen.height / 2f) * unitsPerPixel, c.z + position.z);
        }
    }

    public sealed class Sprite : Object { }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        /// <summary>The sprite's size in world units before scale.</summary>
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }
    }

    internal struct Box
    {
        public float xMin, yMin, xMax, yMax;
        public bool Overlaps(Box o) => xMin < o.xMax && o.xMin < xMax && yMin < o.yMax && o.yMin < yMax;
    }

    public class Collider2D : Behaviour
    {
        internal virtual Box WorldBox() => new Box();
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override Box WorldBox()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + (Vector3)offset;
            float hx = size.x * Math.Abs(s.x) / 2, hy = size.y * Math.Abs(s.y) / 2;
            return new Box { xMin = c.x - hx, xMax = c.x + hx, yMin = c.y - hy, yMax = c.y + hy };
        }
    }

    public struct AnimatorStateInfo
    {
        /// <summary>Seconds since the state was last played from its start.</summary>
        public float normalizedTime;
    }

    public sealed class Animator : Behaviour
    {
        float startedAt;

        public void Play(int stateNameHash, int layer, float normalizedTime) => startedAt = Time.time - normalizedTime;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { normalizedTime = Time.time - startedAt };
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays in unscaled time: isPlaying holds until the clip's length has passed, or for good when looping.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;

        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
        }

        public void Pause() => playing = false;
    }

    public sealed class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }
}
