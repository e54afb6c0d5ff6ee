// Stand-in for Unity 4's built-in components (the engine can't be had here): bodies and colliders without a physics engine,
// renderers without rendering, an animator without clips, and a speaker that prints a line for each sound it plays or stops.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public Vector2 centerOfMass;
        public bool isKinematic, fixedAngle;

        /// <summary>The force, turned by the body's rotation, changes its velocity at once (Impulse) or over this frame (Force).</summary>
        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode)
        {
            float angle = transform.localRotation.eulerAngles.z * Mathf.Deg2Rad;
            float cos = System.MathF.Cos(angle), sin = System.MathF.Sin(angle);
            Vector2 force = new Vector2(relativeForce.x * cos - relativeForce.y * sin, relativeForce.x * sin + relativeForce.y * cos);
            velocity = velocity + force * ((mode == ForceMode2D.Impulse ? 1f : Time.deltaTime) / mass);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class ParticleSystem : Component
    {
        public Color startColor = new Color(1f, 1f, 1f, 1f);
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName, int layer, float normalizedTime)
        {
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f, pitch = 1f;

        public void Play()
        {
            Debug.Log("[sound] play " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            Debug.Log("[sound] stop " + clip.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Debug.Log("[sound] play over " + clip.name);
        }
    }
}
