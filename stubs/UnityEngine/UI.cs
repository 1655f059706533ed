// Stand-in for Unity's UI (UnityEngine.UI): Image, Text and InputField; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        [SerializeField] float fill = 1f;
        public override string Describe()
        {
            if (!enabled) return "hidden";
            string s = sprite != null ? sprite.name : "";
            if (fill < 1f) s += (s.Length > 0 ? " " : "") + "fill " + fill.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            return s.Length > 0 ? s : null;
        }
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public override string Describe() { return string.IsNullOrEmpty(text) ? null : text; }
    }

    public class InputField : MonoBehaviour
    {
        public Text textComponent { get; set; }
        public string text
        {
            get { return value; }
            set
            {
                this.value = value ?? "";
                // The value is stored as given, without the character limit or content validation
                // that Unity's InputField applies.
                if (textComponent != null) textComponent.text = this.value;
            }
        }
        [SerializeField] string value = "";
        public override string Describe() { return string.IsNullOrEmpty(value) ? null : value; }
    }
}
