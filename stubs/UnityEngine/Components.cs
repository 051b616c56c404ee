// Stand-in for Unity 3's built-in components and assets: Transform, Rigidbody (no simulation), Collider,
// AudioSource and AudioClip (playing for the clip's length, no sound), Light, GUIText, Renderer and
// Material, Animation, ParticleEmitter, Camera, and blank textures and films.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * (Engine.FrameSeconds / mass);
    }

    public class Collider : Component
    {
        public Rigidbody attachedRigidbody => rigidbody;
    }

    public class AudioClip : Object
    {
        public float length;
        public byte[] bytes;
        public bool isReadyToPlay => true;
        public AudioClip() { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip playing;
        double playedAt;
        public float volume = 1f;
        public AudioClip clip;
        public void Play() { playing = clip; playedAt = Time.exactTime; }
        public bool isPlaying => playing != null && playing == clip && Time.exactTime < playedAt + playing.length;
    }

    public class Light : Behaviour { }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public byte[] bytes;
    }

    public class MovieTexture : Texture
    {
        double playedAt = double.MinValue;
        public float duration;
        public bool loop;
        public MovieTexture() { }
        public MovieTexture(string name, float duration) { this.name = name; this.duration = duration; }
        public void Play() => playedAt = Time.exactTime;
        public bool isPlaying => playedAt != double.MinValue && (loop || Time.exactTime < playedAt + duration);
    }

    public class Material : Object
    {
        public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Animation : Behaviour
    {
        double playedAt = double.MinValue;
        public float length = 1f;
        public void Play() => playedAt = Time.exactTime;
        /// <summary>
        /// In this stub, isPlaying stays true for a fixed length after Play, one second unless set;
        /// in Unity it depends on the clips being played.
        /// </summary>
        public bool isPlaying => Time.exactTime < playedAt + length;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
        /// <summary>The scene's camera: the first one on an active object.</summary>
        public static Camera main
        {
            get
            {
                // Here any camera on an active object counts, even a disabled one, with no tag
                // check; Unity's Camera.main returns the first enabled camera tagged MainCamera.
                foreach (var o in Engine.Objects)
                    if (o.active && o.camera) return o.camera;
                return null;
            }
        }
    }
}
