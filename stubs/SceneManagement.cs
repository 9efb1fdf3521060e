// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), not Unity itself: a scene is
// built by a builder that the host registers under the scene's name, at the start of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string sceneName;
        internal SceneManagement.LoadSceneMode mode;

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> pending = new List<AsyncOperation>();

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation operation = new AsyncOperation { sceneName = sceneName, mode = mode };
            pending.Add(operation);
            return operation;
        }

        /// <summary>
        /// Loads the scenes asked for before this frame: Single first destroys every object not
        /// kept by DontDestroyOnLoad, Additive keeps them. The new objects are wired by the builder
        /// and woken after it; a load asked for while waking waits for the next frame.
        /// </summary>
        internal static void LoadPending()
        {
            foreach (AsyncOperation operation in pending.ToList())
            {
                pending.Remove(operation);
                if (operation.mode == LoadSceneMode.Single)
                {
                    foreach (GameObject root in Engine.roots.Where(root => !root.kept).ToList())
                    {
                        Object.Destroy(root);
                    }
                }
                List<GameObject> before = Engine.roots.ToList();
                Engine.building = true;
                builders[operation.sceneName]();
                Engine.building = false;
                foreach (GameObject root in Engine.roots.Except(before).ToList())
                {
                    Engine.Refresh(root);
                }
                operation.progress = 1;
                operation.isDone = true;
            }
        }
    }
}
