// Part of the plain engine stand-in (not Unity): UI state (no drawing), UnityEvent, event-system interfaces, text measuring.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();

        // A prefab's listeners are its persistent calls (set in the inspector): a copy of the prefab gets
        // those whose target is a script of the copied tree, pointed at the copy of that script, and its
        // lambdas (a call with arguments) with the objects they hold of the tree pointed at their copies.
        internal abstract void CopyPersistent(UnityEventBase to, Func<object, object> copyOf);

        /// <summary>
        /// Every listener is copied here, also those added by AddListener, unlike Unity, where
        /// Instantiate keeps only the persistent calls set in the inspector and drops runtime
        /// listeners.
        /// </summary>
        internal static void CopyCalls<D>(List<D> from, List<D> to, Func<object, object> copyOf) where D : Delegate
        {
            foreach (D call in from)
            {
                object target = call.Target is Component ? copyOf(call.Target) : Arguments(call.Target, copyOf);
                if (target != null) to.Add((D)Delegate.CreateDelegate(typeof(D), target, call.Method));
            }
        }

        static object Arguments(object closure, Func<object, object> copyOf)
        {
            if (closure == null || !closure.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) return null;
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(closure.GetType());
            foreach (System.Reflection.FieldInfo f in closure.GetType().GetFields())
                f.SetValue(copy, f.GetValue(closure) is object v ? copyOf(v) ?? v : null);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public override void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }

        internal override void CopyPersistent(UnityEventBase to, Func<object, object> copyOf) { CopyCalls(listeners, ((UnityEvent)to).listeners, copyOf); }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public override void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }

        internal override void CopyPersistent(UnityEventBase to, Func<object, object> copyOf) { CopyCalls(listeners, ((UnityEvent<T0>)to).listeners, copyOf); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    /// Pointer data a host passes to the drag handlers.
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public Camera pressEventCamera;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum VerticalWrapMode { Truncate, Overflow }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }

        /// <summary>
        /// This stub's body is empty and no glyphs are rendered into a texture, unlike Unity, which
        /// adds the requested characters to the font texture.
        /// </summary>
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }

        /// <summary>
        /// This stub always returns true with an advance from TextLayout, unlike Unity, which
        /// returns false when the character has not been requested into the font texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo { advance = TextLayout.Advance(ch, size) };
            return true;
        }
    }

    public struct CharacterInfo
    {
        public int advance;
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public int fontSize;
        public float lineSpacing;
        public float scaleFactor;
        public Vector2 generationExtents;
        public VerticalWrapMode verticalOverflow;
    }

    public class TextGenerator
    {
        readonly List<UILineInfo> m_Lines = new List<UILineInfo>();

        public IList<UILineInfo> lines { get { return m_Lines; } }
        public int lineCount { get { return m_Lines.Count; } }

        /// <summary>
        /// This stub only fills line starts with a fixed height of fontSize × lineSpacing (14 × 1.5
        /// gives 21) and always returns true; unlike Unity it builds no vertices or characters and
        /// ignores the font, scale factor and vertical overflow.
        /// </summary>
        public bool Populate(string str, TextGenerationSettings settings)
        {
            m_Lines.Clear();
            int height = (int)(settings.fontSize * settings.lineSpacing);
            foreach (int start in TextLayout.LineStarts(str, settings.fontSize, settings.generationExtents.x))
                m_Lines.Add(new UILineInfo { startCharIdx = start, height = height });
            return true;
        }
    }

    // Plain measuring: a wide (CJK) character is fontSize wide, any other half of it; lines wrap at the width.
    internal static class TextLayout
    {
        internal static int Advance(char ch, int size) { return ch >= 0x2E80 ? size : (size + 1) / 2; }

        internal static List<int> LineStarts(string s, int size, float width)
        {
            var starts = new List<int> { 0 };
            float x = 0;
            for (int i = 0; i < (s ?? "").Length; i++)
            {
                if (s[i] == '\n') { starts.Add(i + 1); x = 0; continue; }
                int adv = Advance(s[i], size);
                if (width > 0 && x > 0 && x + adv > width) { starts.Add(i); x = 0; }
                x += adv;
            }
            return starts;
        }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        /// <summary>
        /// This stub's body is empty, unlike Unity, which clears the vertex and index streams.
        /// </summary>
        public void Clear() { }
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;

        /// <summary>
        /// This stub's body is empty, unlike Unity, which fades the renderer's alpha over the
        /// duration.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public float alphaHitTestMinimumThreshold;

        /// <summary>
        /// This stub's body is empty, unlike Unity, which resizes the rect to the sprite's size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;

        public void SetNativeSize() { }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font = new Font("Arial");
        public int fontSize = 14;
        public float lineSpacing = 1;
        public TextAnchor alignment;
        public bool resizeTextForBestFit;

        /// Lines (wrapped at the rect's width) times fontSize times lineSpacing.
        public float preferredHeight
        {
            get
            {
                if (string.IsNullOrEmpty(text)) return 0;
                float width = ((RectTransform)transform).sizeDelta.x;
                return TextLayout.LineStarts(text, fontSize, width).Count * fontSize * lineSpacing;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { font = font, fontSize = fontSize, lineSpacing = lineSpacing, scaleFactor = 1, generationExtents = extents };
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        /// Setting a new value raises onValueChanged.
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable, IDragHandler
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_Value;

        /// Setting a new value raises onValueChanged.
        public float value
        {
            get { return m_Value; }
            // The setter does not clamp, unlike Unity's Slider, which clamps to
            // minValue..maxValue; only OnDrag keeps the value within 0..1.
            set { if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); }
        }

        /// A drag of the handle moves the value (0 at the left end, 1 at the right) by the pointer's sideways movement over the slider's width.
        public void OnDrag(PointerEventData eventData)
        {
            float width = ((RectTransform)transform).sizeDelta.x;
            if (width > 0) value = Math.Clamp(value + eventData.delta.x / width, 0f, 1f);
        }
    }

    public class Scrollbar : Selectable
    {
        public float size;
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public int characterLimit;

        /// Cut to characterLimit when one is set.
        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                if (characterLimit > 0 && m_Text.Length > characterLimit) m_Text = m_Text.Substring(0, characterLimit);
            }
        }
    }

    public class ScrollRect : UIBehaviour, IDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public float elasticity = 0.1f;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        /// A drag moves the content by the pointer's movement along the directions the view scrolls (no bounds, no inertia),
        /// then raises onValueChanged with the content's position (there is no viewport here to normalise it by).
        public void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            content.localPosition += new Vector3(horizontal ? eventData.delta.x : 0, vertical ? eventData.delta.y : 0, 0);
            onValueChanged.Invoke(content.anchoredPosition);
        }
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 2;

        /// Each frame, as Unity's layout pass: the active children fill cells row by row from the upper
        /// left, cellSize + spacing apart; the columns are constraintCount, or as many as the rows need,
        /// or (Flexible) as many as fit the width (at least one).
        void LateUpdate()
        {
            var cells = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
                if (transform.GetChild(i).gameObject.activeSelf) cells.Add(transform.GetChild(i));
            int columns;
            if (constraint == Constraint.FixedColumnCount) columns = constraintCount;
            else if (constraint == Constraint.FixedRowCount) columns = (cells.Count + constraintCount - 1) / constraintCount;
            else columns = (int)((((RectTransform)transform).sizeDelta.x + spacing.x) / (cellSize.x + spacing.x));
            columns = Math.Max(1, columns);
            for (int i = 0; i < cells.Count; i++)
                cells[i].localPosition = new Vector3(i % columns * (cellSize.x + spacing.x), -(i / columns) * (cellSize.y + spacing.y), 0);
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public abstract class BaseRaycaster : UIBehaviour { }

    public class GraphicRaycaster : BaseRaycaster { }
}
