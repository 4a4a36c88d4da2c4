// Stand-in for UnityEngine's asset types: TextAsset (text of a resource file), AudioClip (a silent
// clip with a name and a length) and Sprite (a blank image of a given pixel size).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string _text;

        public TextAsset(string text)
        {
            _text = text ?? string.Empty;
        }

        public string text => _text;
    }

    public sealed class AudioClip : Object
    {
        private AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        // Length in seconds.
        public float length { get; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
        }

        // A placeholder for a sound file: silent, one second long.
        internal static AudioClip Placeholder(string name) => new AudioClip(name, 1f);
    }

    public sealed class Sprite : Object
    {
        private Sprite(string name, float width, float height)
        {
            this.name = name;
            textureRect = new Rect(0f, 0f, width, height);
        }

        public Rect textureRect { get; }

        // A blank placeholder for a picture of the given pixel size.
        internal static Sprite Blank(string name, float width, float height) => new Sprite(name, width, height);
    }
}
