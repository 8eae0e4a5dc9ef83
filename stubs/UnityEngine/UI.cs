// Stand-in for Unity's UI, event system and TextMeshPro parts: widgets that hold their values.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Slider : Behaviour { public float value; }
    public class Toggle : Behaviour { public bool isOn; }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// This stub always has an instance, unlike Unity, where it is null without an active
        /// EventSystem.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject;
    }

    public class PointerEventData
    {
        public Vector2 position;
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour { public string text = ""; }
    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }
    public class TMP_InputField : Behaviour { public string text = ""; }
}
