// Stand-in for Unity's scene management (UnityEngine.SceneManagement) and AsyncOperation: loads at the end of the frame.
using System;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;
        bool queued;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal void Tick()
        {
            if (isDone || queued) return;
            // Progress rises a fixed 0.3 per Tick (0.3, 0.6, then 0.9), not with real loading as
            // in Unity; as in Unity, it waits at 0.9 while allowSceneActivation is false.
            progress = Math.Min(0.9f, progress + 0.3f);
            if (progress >= 0.9f && allowSceneActivation)
            {
                queued = true;
                Engine.pendingScene = scene;
                Engine.pendingOp = this;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly Engine.SceneData data;
        internal Scene(Engine.SceneData d) { data = d; }
        public string name { get { return data?.name; } }
        public int buildIndex { get { return data?.buildIndex ?? -1; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Engine.active); }
        public static void LoadScene(string sceneName)
        {
            if (!Engine.HasScene(sceneName)) { Engine.Tell("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings"); return; }
            Engine.pendingScene = sceneName;
            Engine.pendingOp = null;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Engine.HasScene(sceneName)) { Engine.Tell("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings"); return null; }
            var op = new AsyncOperation { scene = sceneName };
            Engine.asyncOps.Add(op);
            return op;
        }
    }
}
