// Stand-in for the Unity engine (UnityEngine.SceneManagement): the one scene, whose top objects the host reads.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>The objects at the top of the scene, in creation order.</summary>
        public GameObject[] GetRootGameObjects()
        {
            return Lifecycle.Roots().ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}
