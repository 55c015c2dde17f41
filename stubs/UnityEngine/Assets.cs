// Stand-in for the Unity engine's art assets (Texture, Texture2D, Material, Font, AudioClip):
// blank placeholders that keep the values set on them.
namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue = 3000;
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Font : Object { }

    public class AudioClip : Object { }
}
