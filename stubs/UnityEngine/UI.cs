// Stand-in for the Unity engine's UI and rendering parts: they keep the state that the scripts set
// (texts, slider values, fills, button listeners, animator bools, materials); nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(string name = "Material")
        {
            this.name = name;
        }
    }

    public class Mesh : Object
    {
    }

    public class Renderer : Component
    {
        Material current;
        bool instanced;

        public bool enabled = true;

        // As in Unity, reading material gives this renderer its own copy of a shared material.
        public Material material
        {
            get
            {
                if (current != null && !instanced)
                {
                    current = new Material(current.name + " (Instance)") { color = current.color, mainTexture = current.mainTexture };
                    instanced = true;
                }
                return current;
            }
            set
            {
                current = value;
                instanced = false;
            }
        }

        public Material sharedMaterial { get { return current; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = 16f / 9f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (go.GetComponent<Camera>() is Camera c && c.enabled)
                        return c;
                return null;
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> call) { listeners.Add(call); }
        public void Invoke(T arg) { foreach (Action<T> a in listeners.ToArray()) a(arg); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1;

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Behaviour
    {
        float current;

        public float minValue = 0;
        public float maxValue = 1;

        /// <summary>
        /// Setting value only clamps and stores it in this stub; Unity's Slider also invokes
        /// onValueChanged when the value changes.
        /// </summary>
        public float value { get { return Mathf.Clamp(current, minValue, maxValue); } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        Drag = 5
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 delta;
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        /// <summary>The host's pointer drag over this object.</summary>
        public void OnDrag(PointerEventData eventData)
        {
            foreach (Entry e in triggers.ToArray())
                if (e.eventID == EventTriggerType.Drag)
                    e.callback.Invoke(eventData);
        }
    }
}
