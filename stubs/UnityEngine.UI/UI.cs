// Stand-ins for UnityEngine.UI: Text (with a length-based width estimate), Image and Button.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { fontSize = fontSize, generationExtents = extents };
        }
    }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public Vector2 generationExtents;
    }

    public class TextGenerator
    {
        /// <summary>An estimate: each character half the font size wide.</summary>
        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            // Unity measures the font's glyphs; this stub multiplies the length by half the size,
            // so ten characters at size 14 give 70.
            return str.Length * settings.fontSize * 0.5f;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
