// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): the components keep what they show;
// the start reads them, types into InputFields and clicks Buttons.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class InputField : MonoBehaviour { public string text = ""; }
    public class Slider : MonoBehaviour { public float value; }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}
