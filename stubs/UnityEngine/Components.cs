// Stand-in for the Unity engine's built-in components and services: Camera, Physics (spheres on a
// ray, a flat ground at y = 0), audio, animation, lights, rendering state, Screen, Cursor and the
// on-screen keyboard. Plain data where the engine would draw or play.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A pinhole camera at its transform, 60 degrees of vertical view over the screen.
    public class Camera : Behaviour
    {
        static readonly float tanHalfView = (float)Math.Tan(Math.PI / 6);

        public static Camera main
        {
            get { return Engine.Find(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        static Vector3 Lens(float x, float y)
        {
            float k = tanHalfView / (Screen.height / 2f);
            return new Vector3((x - Screen.width / 2f) * k, (y - Screen.height / 2f) * k, 1);
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * Lens(position.x, position.y)); }

        internal bool Sees(Vector3 point)
        {
            var p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            return p.z > 0 && Math.Abs(p.y) <= p.z * tanHalfView && Math.Abs(p.x) <= p.z * tanHalfView * Screen.width / Screen.height;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            direction.Normalize();
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest enabled collider in front of the ray's origin.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (var c in Engine.Find(typeof(Collider)).Cast<Collider>().Where(c => c.enabled))
            {
                var to = (c.Centre - ray.origin).n;
                float along = System.Numerics.Vector3.Dot(to, ray.direction.n);
                float inside = c.radius * c.radius - (to.LengthSquared() - along * along);
                if (inside < 0) continue;
                float distance = along - (float)Math.Sqrt(inside);
                if (distance < 0 || distance >= nearest) continue;
                nearest = distance;
                hitInfo.transform = c.transform;
            }
            return hitInfo.transform != null;
        }
    }

    // A sphere of radius about center.
    public class Collider : Behaviour
    {
        /// <summary>
        /// Every collider here is a sphere of this radius about center. Unity's Collider base class
        /// has no radius; SphereCollider and CharacterController carry one.
        /// </summary>
        public float radius = 0.5f;
        public Vector3 center;

        internal Vector3 Centre { get { return transform.position + transform.rotation * center; } }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>
        /// Only the ground plane at y = 0 stops the move. Unity's CharacterController also collides
        /// with other colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool ignoreListenerVolume;
        float endTime;

        /// <summary>
        /// Follows scaled Time.time, so while timeScale is 0 a sound stays playing. Unity's audio
        /// plays on in real time.
        /// </summary>
        public bool isPlaying { get { return Time.time < endTime; } }

        public void Play() { endTime = clip ? Time.time + clip.length : 0; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public string trigger;
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) { trigger = name; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class AnimationState
    {
        public float speed = 1;

        public override string ToString() { return "speed " + speed; }
    }

    public class Animation : Behaviour
    {
        public string clip;
        public readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void CrossFade(string animation) { clip = animation; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState();
                return state;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Material : Object
    {
        public readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetColor(string name, Color value) { properties[name] = value; }
        public Color GetColor(string name) { object v; return properties.TryGetValue(name, out v) ? (Color)v : new Color(0, 0, 0, 0); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { properties[name] = value; }
    }

    public class Renderer : Behaviour
    {
        public Material[] materials = new Material[0];

        // Seen by the main camera.
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy && Camera.main && Camera.main.Sees(transform.position); } }
    }

    public class Sprite : Object
    {
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static Color fogColor;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 and settable, where Unity reports the device's screen.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static bool lockCursor;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public enum TouchScreenKeyboardType { Default }

    // The one on-screen keyboard; the host types into it.
    public class TouchScreenKeyboard
    {
        public static bool hideInput;
        internal static TouchScreenKeyboard current;
        public string text;
        public bool active;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            return current = new TouchScreenKeyboard { text = text, active = true };
        }
    }
}
