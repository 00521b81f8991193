// Stand-in for UnityEngine.Events (UnityEvent, UnityAction: listeners invoked for real) and UnityEngine.UI
// (the UI components as plain components holding their values; nothing is drawn).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract partial class UnityEventBase { }

    public partial class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public int GetPersistentEventCount() { return 0; }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    public partial class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.UI
{
    public partial class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public bool raycastTarget = true;
        /// <summary>A UI graphic always has a RectTransform (its size lives there); objects made with a plain Transform get one.</summary>
        public RectTransform rectTransform { get { return transform as RectTransform ?? GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); } }
        public void SetNativeSize() { }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
    }

    public partial class MaskableGraphic : Graphic { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public partial class Text : MaskableGraphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
        public Font font;
        public TextAnchor alignment;
        public bool supportRichText = true;
        /// <summary>No font metrics here: a line is fontSize high and a character half of it wide.</summary>
        public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
        public float preferredHeight { get { return (text.Split('\n').Length) * fontSize; } }
    }

    public partial class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type;
        public float fillAmount = 1;
        public bool preserveAspect;
    }

    public partial class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public partial class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public virtual void Select() { }
    }

    public partial class Button : Selectable
    {
        public partial class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public partial class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public partial class SubmitEvent : UnityEvent<string> { }
        public partial class OnChangeEvent : UnityEvent<string> { }
        string _text = string.Empty;
        public string text
        {
            get { return _text; }
            set
            {
                var v = value ?? string.Empty;
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == _text) return;
                _text = v;
                onValueChanged.Invoke(v);
            }
        }
        public int characterLimit;
        public ContentType contentType;
        public Text textComponent;
        public Graphic placeholder;
        public bool isFocused;
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }
    }

    public partial class Toggle : Selectable
    {
        public partial class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        bool _isOn;
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (value && group != null) group.TurnOffOthers(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public partial class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
        internal void TurnOffOthers(Toggle on)
        {
            foreach (var t in Object.FindObjectsOfType<Toggle>()) if (t != on && t.group == this) t.isOn = false;
        }
    }

    public partial class Slider : Selectable
    {
        public partial class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1;
        public bool wholeNumbers;
        float _value;
        public float value
        {
            get { return _value; }
            set
            {
                var v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public partial class Scrollbar : Selectable
    {
        public float value;
        public float size;
    }

    public partial class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool horizontal;
        public bool vertical = true;
        public float verticalNormalizedPosition;
        public float horizontalNormalizedPosition;
        public Vector2 normalizedPosition;
        public Vector2 velocity;
        public void StopMovement() { velocity = Vector2.zero; }
    }

    public partial class LayoutGroup : MonoBehaviour { }
    public partial class HorizontalLayoutGroup : LayoutGroup { public float spacing; }
    public partial class VerticalLayoutGroup : LayoutGroup { public float spacing; }
    public partial class GridLayoutGroup : LayoutGroup { public Vector2 cellSize; public Vector2 spacing; }
    public partial class ContentSizeFitter : MonoBehaviour { }
    public partial class CanvasScaler : MonoBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution = new Vector2(1280, 720);
        public float matchWidthOrHeight;
    }
    public partial class Mask : MonoBehaviour { }
    public partial class Outline : MonoBehaviour { public Color effectColor; }
    public partial class Shadow : MonoBehaviour { public Color effectColor; }
    public static partial class LayoutRebuilder { public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { } }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public partial class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public bool overrideSorting;
    }

    public partial class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public partial class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public float orthographicSize = 5;
        public Color backgroundColor;
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public partial class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }
}
