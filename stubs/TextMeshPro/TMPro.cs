// Stand-in for TextMeshPro (TMPro): a text and an input field, drawn by nothing; the host's show
// command prints them. Not TextMeshPro: only what src/, host/ and the tests call.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_InputField : MonoBehaviour
    {
        string value = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get => value;
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
