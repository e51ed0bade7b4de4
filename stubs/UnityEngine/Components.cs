// Stand-in for the Unity engine's small built-in components and assets (UnityEngine): Animator, AudioSource, AudioClip, ParticleSystem, SkinnedMeshRenderer, Material, Camera, CanvasGroup, Sprite, NavMeshAgent, NavMeshObstacle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        // Every SetTrigger name, in order.
        public List<string> Triggers = new List<string>();

        /// <summary>
        /// Any name is stored and read back, and unknown ones read as 0; Unity's Animator keeps
        /// only the parameters its controller defines and warns on other names.
        /// </summary>
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { return m_Floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] float m_PlayingUntil;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }

        // While a clip of some length plays, counted in unscaled time.
        public bool isPlaying { get { return Time.realtimeSinceStartup < m_PlayingUntil; } }

        public void Play()
        {
            Start(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Start(clip);
        }

        void Start(AudioClip c)
        {
            if (c != null && c.length > 0f)
            {
                m_PlayingUntil = Math.Max(m_PlayingUntil, Time.realtimeSinceStartup + c.length);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public float startRotation { get; set; }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        internal Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        internal Material()
        {
        }
    }

    public class SkinnedMeshRenderer : Component
    {
        Material m_Material = new Material();
        [NonSerialized] bool m_Instanced;

        // Like Unity's, the first read gives this renderer its own copy of the material.
        public Material material
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Material = new Material(m_Material);
                    m_Instanced = true;
                }
                return m_Material;
            }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        // The enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.Components)
                {
                    if (c is Camera cam && cam.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        // A plain perspective projection onto the Screen; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector3(Screen.width / 2f + p.x / p.z * f, Screen.height / 2f + p.y / p.z * f, p.z);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    public class Sprite : Object
    {
    }

    public class NavMeshAgent : Behaviour
    {
        [NonSerialized] Vector3 m_Destination;
        [NonSerialized] bool m_Moving;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float baseOffset { get; set; }

        /// <summary>
        /// Always true here, with no NavMesh to consult; Unity's returns false when the destination
        /// can't be requested, as for an agent that is off the NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_Moving = true;
            return true;
        }

        // Halts the agent until the next SetDestination.
        public void Stop()
        {
            m_Moving = false;
        }

        /// <summary>
        /// Moves straight toward the destination at full speed, ignoring acceleration, baseOffset
        /// and obstacles; Unity's agent follows a NavMesh path and speeds up by acceleration.
        /// </summary>
        internal void Move(float deltaTime)
        {
            if (m_Moving)
            {
                transform.position = Vector3.MoveTowards(transform.position, m_Destination, speed * deltaTime);
            }
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }
}
