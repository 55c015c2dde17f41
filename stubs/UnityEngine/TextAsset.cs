// Stand-in for the Unity engine (UnityEngine.TextAsset): the bytes of a file under Resources/.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes;

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }
    }
}
