// Stand-in for the TextMesh Pro text plug-in: a text label with its font and colour.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : Object { }

    public class TextMeshPro : MonoBehaviour
    {
        public string text = string.Empty;
        public TMP_FontAsset font;
        public Color color = Color.white;
    }
}
