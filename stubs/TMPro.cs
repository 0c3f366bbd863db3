// Plain stand-in for TextMeshPro: the text components the game's scripts set. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text;
        public Color color;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
