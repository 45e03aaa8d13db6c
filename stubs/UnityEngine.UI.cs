// Stand-in for Unity's UI and event types (Text, Image, Button, Slider, UnityEvent), and empty
// namespaces that scripts name but use nothing from. The start reads Text and presses Buttons.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite, overrideSprite;
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public Image image => GetComponent<Image>();
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Advertisements { }
namespace GoogleMobileAds.Api { }
namespace Mono.Xml { }
