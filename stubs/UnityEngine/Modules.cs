// Stand-in for the game engine's UI, scene and ad modules. There is no ad network here: an ad is
// always ready, and showing one writes a line and finishes at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value, maxValue = 1f;
    }

    public class Image : Behaviour
    {
        public float fillAmount;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;

        /// <summary>
        /// Adds a scene's builder at the next build index.
        /// </summary>
        public static void Register(string name, Action build)
        {
            scenes.Add((name, build));
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// Asked during a step, the load happens at the step's end.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0)
            {
                throw new ArgumentException("no scene " + sceneName);
            }
            if (Engine.stepping)
            {
                Engine.sceneToLoad = sceneName;
                return;
            }
            active = new Scene { name = sceneName, buildIndex = index };
            Engine.Load(scenes[index].build);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("ad " + placementId + " shown");
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
