// Stand-in for Unity's UI package (UnityEngine.UI): images, buttons and toggles, drawn by nothing;
// the host's show command prints them. Not Unity: only what src/, host/ and the tests call.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public enum Type { Simple, Filled }
        public Type type;
        public Color color = Color.white;
        public float fillAmount = 1f;
        public Sprite sprite;
    }

    public class RawImage : MonoBehaviour
    {
        public Rect uvRect;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
