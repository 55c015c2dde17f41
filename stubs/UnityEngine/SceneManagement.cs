// Stand-in for the Unity engine (UnityEngine.SceneManagement): one scene; loading another drops
// every root object not kept by DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        /// <summary>The objects at the top of the scene, in creation order.</summary>
        public GameObject[] GetRootGameObjects()
        {
            return Lifecycle.Roots().ToArray();
        }
    }

    public static class SceneManager
    {
        private static Scene active = new Scene { name = "Main" };

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject root in Lifecycle.Roots())
                if (!root.dontDestroyOnLoad)
                    Object.Destroy(root);
            active = new Scene { name = sceneName };
        }
    }
}
