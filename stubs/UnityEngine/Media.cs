// Stand-in for the Unity engine: colours, textures, the immediate-mode GUI, sprites and sound.
// Nothing is drawn or played; GUI and AudioSource record what was asked of them.
using System.Collections.Generic;

namespace UnityEngine
{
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

        public static Color red { get { return new Color(1.0f, 0.0f, 0.0f, 1.0f); } }
        public static Color blue { get { return new Color(0.0f, 0.0f, 1.0f, 1.0f); } }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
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

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public static readonly Texture2D whiteTexture = new Texture2D();
    }

    public static class GUI
    {
        public static Color color;

        /// <summary>
        /// What OnGUI drew in the current frame, with the colour each was drawn in.
        /// </summary>
        public static readonly List<(Color color, Rect position)> drawn = new List<(Color, Rect)>();

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add((color, position));
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Every clip played, with its volume, until the host clears it.
        /// </summary>
        public static readonly List<(AudioClip clip, float volume)> played = new List<(AudioClip, float)>();

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1.0f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            played.Add((clip, volumeScale));
        }
    }
}
