// Stand-in for the engine's drawing parts (Texture2D, GUI, Rect, Color). No renderer runs here: the
// screen is blank, and GUI.Label keeps the labels drawn in the last frame instead of drawing them.
using System.Collections.Generic;
using BigGustave;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24
    }

    /// <summary>A pixel buffer, three bytes a pixel, the bottom row first as the engine keeps it.</summary>
    public class Texture2D : Object
    {
        readonly int width;
        readonly int height;
        internal byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>Copies the rectangle of the screen to (destX, destY); the blank screen is black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                System.Array.Clear(pixels, ((destY + y) * width + destX) * 3, System.Math.Min((int)source.width, width - destX) * 3);
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            PngBuilder builder = PngBuilder.Create(width, height, false);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 3;
                    builder.SetPixel(pixels[i], pixels[i + 1], pixels[i + 2], x, y);
                }
            }
            return builder.Save();
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The texts drawn in the last frame, in order.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            labels.Add(text);
        }
    }
}
