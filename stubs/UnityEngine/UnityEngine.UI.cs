// A stand-in for Unity's UI (namespace UnityEngine.UI): only what the game's scripts call. Not Unity's code.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
        public Color color { get; set; }
    }

    //onClick.Invoke() is the host's click
    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}
