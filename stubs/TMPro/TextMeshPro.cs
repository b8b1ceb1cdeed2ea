// Stand-in for TextMesh Pro (TMPro): text components that keep text and colour; nothing is rendered.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        string value = "";
        public virtual string text { get => value; set => this.value = value ?? ""; }
    }
    public class TextMeshProUGUI : TMP_Text { }
}
