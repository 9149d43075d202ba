// Stand-in for TextMesh Pro (TMPro): a UI text that keeps its text and colour.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
        public Color color;
    }
}
