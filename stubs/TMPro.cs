/*
 * Stand-in for TextMeshPro's TMPro: a label is a component with text and color, which the host
 * prints instead of drawing.
 */
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = string.Empty;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMeshProUGUI : TMP_Text { }
}
