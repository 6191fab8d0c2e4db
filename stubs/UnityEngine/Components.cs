// Stand-in for Unity's built-in components and assets: Renderer, MeshRenderer, Material, Texture, Texture2D, Sprite, Animator, AudioSource, AudioListener, AudioClip, Camera, Canvas, ParticleSystem and UnityEngine.AI.NavMeshAgent.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            return offsets.TryGetValue(name, out Vector2 value) ? value : Vector2.zero;
        }
    }

    public class Renderer : Component
    {
        bool enabledValue = true;
        Material shared;
        // The material this renderer made for itself; a copy made by Instantiate makes its own.
        [EngineState] Material owned;

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        // Like Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (owned == null || owned != shared)
                {
                    owned = shared != null ? new Material(shared) : new Material();
                    shared = owned;
                }
                return owned;
            }
            set
            {
                shared = value;
                owned = value;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    // Parameters are kept by name; there are no clips or states.
    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        public bool applyRootMotion;

        // Every parameter set so far (bools and triggers as bool, floats), for the host to read.
        public IDictionary<string, object> parameters
        {
            get { return new ReadOnlyDictionary<string, object>(values); }
        }

        public void SetBool(string name, bool value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetTrigger(string name) { values[name] = true; }

        public bool GetBool(string name)
        {
            return values.TryGetValue(name, out object value) && value is bool b && b;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;

        // Nothing sounds: playing only lasts until Stop, and a disabled source is not playing.
        public bool isPlaying
        {
            get { return playing && isActiveAndEnabled; }
        }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    // A plain perspective camera: fieldOfView vertical degrees over Screen.width x Screen.height.
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        // The enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                        return camera;
                }
                return null;
            }
        }

        float TanHalfFov
        {
            get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
        }

        float Aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // x and y from 0 to 1 across the view, z the distance along the camera's forward.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float height = 2 * local.z * TanHalfFov;
            return new Vector3(0.5f + local.x / (height * Aspect), 0.5f + local.y / height, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        // A ray from the camera's position through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float height = 2 * TanHalfFov;
            var local = new Vector3((position.x / Screen.width - 0.5f) * height * Aspect, (position.y / Screen.height - 0.5f) * height, 1);
            return new Ray(transform.position, (transform.rotation * local).normalized);
        }
    }

    // Alive for duration seconds of Time.time after Play; with playOnAwake it counts as played when it was made.
    public class ParticleSystem : Component
    {
        public float duration = 5;
        public bool playOnAwake = true;
        public bool enableEmission = true;
        [EngineState] float createdAt = Time.time;
        [EngineState] float playedAt;
        [EngineState] bool played;

        public bool isPlaying
        {
            get
            {
                if (!played && !playOnAwake)
                    return false;
                return Time.time < (played ? playedAt : createdAt) + duration;
            }
        }

        public void Play()
        {
            played = true;
            playedAt = Time.time;
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
                system.Play();
        }

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
                if (system.isPlaying)
                    return true;
            return false;
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }
    }
}

namespace UnityEngine.AI
{
    // Walks straight toward its destination at speed, with no navigation mesh.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public float baseOffset;
        public bool isStopped;
        public Vector3 velocity;
        bool hasDestination;
        Vector3 target;

        public Vector3 destination
        {
            get { return hasDestination ? target : transform.position; }
        }

        // Like Unity, a disabled agent or one on an inactive object takes no destination.
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
                return false;
            this.target = target;
            hasDestination = true;
            return true;
        }

        public void Stop()
        {
            isStopped = true;
        }

        public void Resume()
        {
            isStopped = false;
        }

        protected internal override void OnEngineFrame()
        {
            velocity = Vector3.zero;
            if (isStopped || !hasDestination || Time.deltaTime <= 0)
                return;
            Vector3 position = transform.position;
            float left = Vector3.Distance(position, target) - stoppingDistance;
            if (left <= 0)
                return;
            Vector3 next = Vector3.MoveTowards(position, target, Mathf.Min(speed * Time.deltaTime, left));
            velocity = (next - position) / Time.deltaTime;
            transform.position = next;
        }
    }
}
