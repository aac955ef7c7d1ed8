// Stand-in for Unity's engine (no drawing, no sound): assets, Canvas, CanvasGroup, Camera, AudioSource, Renderer, ParticleSystem.
using System.Collections.Generic;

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
        public float length => 0;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, int> m_Values = new Dictionary<string, int>();

        public Material(Shader shader) { name = shader.name; }

        public Material(Material source)
        {
            name = source.name;
            m_Values = new Dictionary<string, int>(source.m_Values);
        }

        public void SetInt(string property, int value) => m_Values[property] = value;
        public int GetInt(string property) => m_Values.TryGetValue(property, out var v) ? v : 0;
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
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;

        // Screen pixels (Screen.width x Screen.height) to a ray from this camera.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float aspect = (float)Screen.width / Screen.height, x = pos.x / Screen.width * 2 - 1, y = pos.y / Screen.height * 2 - 1;
            Quaternion r = transform.rotation;
            if (orthographic) return new Ray(transform.position + r * new Vector3(x * orthographicSize * aspect, y * orthographicSize), r * Vector3.forward);
            float tan = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Ray(transform.position, r * new Vector3(x * tan * aspect, y * tan, 1));
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }

        public void Play()
        {
        }

        public void Pause()
        {
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer
    {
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
            foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
                p.time = (restart ? 0 : p.time) + t;
        }
    }
}
