// Stand-in for Unity's engine UI (no drawing): events, graphics, controls, masks, mesh effects, TextMeshPro.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_Calls.Add(call);

        public void Invoke()
        {
            foreach (var call in m_Calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in m_Calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}

namespace UnityEngine.Rendering
{
    public enum StencilOp { Keep, Zero, Replace }

    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }

    [Flags]
    public enum ColorWriteMask { Alpha = 1, Blue = 2, Green = 4, Red = 8, All = 15 }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        internal Color m_Color = Color.white;
        [NonSerialized] Coroutine m_Fade;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public RectTransform rectTransform => transform as RectTransform;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        // Fades the CanvasRenderer's alpha (not color); an inactive graphic takes the end value at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (m_Fade != null) StopCoroutine(m_Fade);
            if (!gameObject.activeInHierarchy) canvasRenderer.SetAlpha(alpha);
            else m_Fade = StartCoroutine(Fade(canvasRenderer.GetAlpha(), alpha, duration, ignoreTimeScale));
        }

        IEnumerator Fade(float from, float to, float duration, bool ignoreTimeScale)
        {
            for (float t = 0; t < duration;)
            {
                t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                canvasRenderer.SetAlpha(Mathf.Lerp(from, to, t / duration));
                yield return null;
            }
            canvasRenderer.SetAlpha(to);
        }
    }

    public class MaskableGraphic : Graphic
    {
        [NonSerialized] protected bool m_ShouldRecalculateStencil = true;
        [NonSerialized] protected Material m_MaskMaterial;
        [NonSerialized] protected int m_StencilValue;
        public bool maskable { get; set; } = true;

        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
    }

    public class Image : MaskableGraphic
    {
        internal Sprite m_Sprite, m_OverrideSprite;
        internal float m_FillAmount = 1;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Sprite overrideSprite { get => m_OverrideSprite ? m_OverrideSprite : m_Sprite; set => m_OverrideSprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        public void SetNativeSize()
        {
            if (!overrideSprite) return;
            rectTransform.m_AnchorMax = rectTransform.m_AnchorMin;
            rectTransform.sizeDelta = overrideSprite.rect.size;
        }
    }

    public class Text : MaskableGraphic
    {
        internal string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get; set; } = 14;
    }

    public class Button : UIBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>
        /// Nothing in this stub invokes onClick, whereas Unity invokes it when an interactable
        /// button is clicked or submitted.
        /// </summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : UIBehaviour
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        internal string m_Text = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        // As in Unity, a changed text fires onValueChanged.
        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == (value ?? "")) return;
                m_Text = value ?? "";
                onValueChanged.Invoke(m_Text);
            }
        }
    }

    /// <summary>
    /// Toggle, ToggleGroup and Slider have empty bodies here: no state, value or change events,
    /// which the Unity classes have.
    /// </summary>
    public class Toggle : UIBehaviour
    {
    }

    public class ToggleGroup : UIBehaviour
    {
    }

    public class Slider : UIBehaviour
    {
    }

    public class Mask : UIBehaviour
    {
        public Graphic graphic => GetComponent<Graphic>();
        public RectTransform rectTransform => transform as RectTransform;
        public virtual bool MaskEnabled() => IsActive() && graphic != null;
        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
    }

    public static class LayoutRebuilder
    {
        // There are no layout groups in this stand-in, so nothing moves.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public static class MaskUtilities
    {
        // The nearest canvas going up that overrides sorting, else the outermost canvas.
        public static Transform FindRootSortOverrideCanvas(Transform start)
        {
            Canvas canvas = null;
            for (var t = start; t; t = t.parent)
            {
                var c = t.GetComponent<Canvas>();
                if (!c || !c.isActiveAndEnabled) continue;
                canvas = c;
                if (c.overrideSorting) break;
            }
            return canvas ? canvas.transform : null;
        }

        // The number of enabled masks above transform, up to and including stopAfter.
        public static int GetStencilDepth(Transform transform, Transform stopAfter)
        {
            int depth = 0;
            if (transform == stopAfter) return depth;
            for (var t = transform.parent; t; t = t.parent)
            {
                if (t.GetComponents<Mask>().Any(m => m.MaskEnabled() && m.graphic.IsActive())) depth++;
                if (t == stopAfter) break;
            }
            return depth;
        }
    }

    // Shared stencil materials, counted per use.
    public static class StencilMaterial
    {
        class Entry
        {
            public object key;
            public Material material;
            public int count;
        }

        static readonly List<Entry> entries = new List<Entry>();

        public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction, ColorWriteMask colorWriteMask, int readMask, int writeMask)
        {
            // Unity also returns baseMat, with a warning, when the material's shader lacks the
            // stencil properties, but this stub never checks the shader.
            if (!baseMat || stencilID <= 0 && colorWriteMask == ColorWriteMask.All) return baseMat;
            var key = (baseMat, stencilID, operation, compareFunction, colorWriteMask, readMask, writeMask);
            var e = entries.Find(x => x.key.Equals(key));
            if (e == null)
            {
                // The shared copy gets only a name here, while Unity also writes the stencil ID,
                // operation, comparison, masks and color mask into the new material's properties.
                var m = new Material(baseMat) { name = $"Stencil Id:{stencilID}, Op:{operation}, Comp:{compareFunction}, WriteMask:{writeMask}, ReadMask:{readMask}, ColorMask:{colorWriteMask} ({baseMat.name})" };
                entries.Add(e = new Entry { key = key, material = m });
            }
            e.count++;
            return e.material;
        }

        public static void Remove(Material customMat)
        {
            var e = entries.Find(x => x.material == customMat);
            // An entry whose count reaches zero is dropped, but its material is not destroyed,
            // unlike Unity, which destroys it.
            if (customMat && e != null && --e.count == 0) entries.Remove(e);
        }
    }

    public struct UIVertex
    {
        public Vector3 position, normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0;
    }

    // A mesh under construction: vertices and triangle indices.
    public class VertexHelper
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public int currentVertCount => m_Verts.Count;

        public void Clear()
        {
            m_Verts.Clear();
            m_Indices.Clear();
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = m_Verts[i];

        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
        {
            m_Verts.AddRange(verts);
            m_Indices.AddRange(indices);
        }

        // Every three vertices make a triangle.
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            int start = currentVertCount;
            m_Verts.AddRange(verts);
            m_Indices.AddRange(Enumerable.Range(start, verts.Count));
        }

        // One vertex per index: the triangles as a flat list.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(m_Indices.Select(i => m_Verts[i]));
        }
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // No camera renders the UI (an overlay canvas): the screen point is cast straight along z onto the rect's plane.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
        {
            // The cam argument is ignored here, whereas Unity, given a camera, casts the ray from
            // that camera through the screen point.
            Vector3 normal = rect.rotation * Vector3.forward, p = screenPoint;
            if (Mathf.Abs(normal.z) < 1e-6f) return false;
            p.z = Vector3.Dot(rect.position - p, normal) / normal.z;
            return rect.rect.Contains(rect.InverseTransformPoint(p));
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.MaskableGraphic
    {
        internal string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}
