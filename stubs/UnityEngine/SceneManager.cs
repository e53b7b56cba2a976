// Stand-in for the Unity engine's scene loading (not the engine): a scene is built by the builder
// registered for its build index.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static AsyncOperation loading;
        static int loadingIndex;

        public static void Register(int buildIndex, Action builder) { builders[buildIndex] = builder; }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            loadingIndex = sceneBuildIndex;
            loading = new AsyncOperation();
            return loading;
        }

        // Each frame the progress rises to 0.9; the frame after, the old scene goes and the new one is built.
        internal static void Step()
        {
            if (loading == null)
            {
                return;
            }
            if (loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                return;
            }
            Engine.Scene.Clear();
            Engine.Coroutines.Clear();
            builders[loadingIndex]();
            loading.isDone = true;
            loading = null;
        }
    }
}
