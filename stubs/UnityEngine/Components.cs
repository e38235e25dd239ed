// Stand-in for the Unity engine's built-in components and assets: animation, particles, audio, meshes, rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Avatar : Object { }

    public class Animator : Behaviour
    {
        public Avatar avatar;
        public List<string> firedTriggers = new List<string>();

        /// <summary>
        /// Only the name is recorded, in firedTriggers, a list Unity's Animator does not have. No
        /// state machine or transition runs.
        /// </summary>
        public void SetTrigger(string name) { firedTriggers.Add(name); }

        protected internal override void OnCloned(Component original) { firedTriggers = new List<string>(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets isPlaying, true when a clip is set. No sound is produced, and unlike
        /// Unity, isPlaying never turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        private Material _material;
        private bool _ownsMaterial;

        public Material sharedMaterial { get => _material; set { _material = value; _ownsMaterial = false; } }

        // As in Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!_ownsMaterial && _material != null)
                {
                    _material = new Material(_material) { name = _material.name + " (Instance)" };
                    _ownsMaterial = true;
                }
                return _material;
            }
            set { _material = value; _ownsMaterial = false; }
        }

        // A clone shares the original's material until it reads its own.
        protected internal override void OnCloned(Component original) { _ownsMaterial = false; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
    }

    public class Light : Behaviour { }

    public class Camera : Behaviour { }
}
