// Stand-in for the Unity engine (UnityEngine.SceneManagement): the game only names the namespace.
namespace UnityEngine.SceneManagement
{
    public struct Scene { }
}
