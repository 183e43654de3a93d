// Stand-in for the Unity engine's SceneManager: loads scenes from a build list whose builders the
// host registers.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, System.Action>> m_buildList = new List<KeyValuePair<string, System.Action>>();
        static int m_pending = -1;

        public static event System.Action<string> sceneLoaded;

        /// <summary>
        /// Adds a scene to the end of the build list; build adds its objects to the empty scene.
        /// </summary>
        public static void AddToBuild(string sceneName, System.Action build)
        {
            m_buildList.Add(new KeyValuePair<string, System.Action>(sceneName, build));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            m_pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            m_pending = m_buildList.FindIndex(scene => scene.Key == sceneName);
        }

        /// <summary>
        /// Runs the load asked for: the old scene's objects are gone and the new scene's are built.
        /// The frame loop calls it once a frame ends; a host calls it for the first scene.
        /// </summary>
        public static void LoadPending()
        {
            if (m_pending < 0)
                return;

            KeyValuePair<string, System.Action> scene = m_buildList[m_pending];
            m_pending = -1;
            Engine.objects.Clear();
            scene.Value();
            if (sceneLoaded != null)
                sceneLoaded(scene.Key);
        }
    }
}
