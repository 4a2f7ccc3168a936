// A stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement): only what the game's scripts call,
// and sceneLoaded, where the host builds each scene's objects. Not Unity's code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        //the objects of the active scene
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        //the old scene's objects are gone
        public static void LoadScene(string sceneName)
        {
            objects.Clear();
            Object.destroyAt.Clear();
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
