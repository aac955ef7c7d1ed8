// Stand-in for Unity's engine (no drawing, no sound): assets, Canvas, CanvasGroup, Camera, AudioSource, Renderer, ParticleSystem.

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    // Placeholder art: the game's pictures are missing.
    public class Sprite : Object
    {
        public Rect rect => new Rect(0, 0, 100, 100);
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always zero here, where Unity gives the clip's duration in seconds.
        /// </summary>
        public float length => 0;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader.name; }
        public Material(Material source) { name = source.name; }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public class CanvasRenderer : Component
    {
        float m_Alpha = 1;
        public float GetAlpha() => m_Alpha;
        public void SetAlpha(float alpha) => m_Alpha = alpha;
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }

        /// <summary>
        /// Only logs the clip name; no sound plays, unlike Unity.
        /// </summary>
        public void Play()
        {
            Debug.Log("AudioSource.Play: " + clip?.name);
        }

        public void Pause()
        {
            Debug.Log("AudioSource.Pause: " + clip?.name);
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public float time { get; set; }

        // Fast-forwards by t seconds, from the start when restart, with the child systems when withChildren.
        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
        {
            // Only time moves; no particles are emitted or simulated, unlike Unity.
            foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
                p.time = (restart ? 0 : p.time) + t;
        }
    }
}
