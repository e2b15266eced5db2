// Stand-in for the Unity engine's UI, scene loading and social API (not Unity's code). The host
// invokes the buttons and registers a builder for each scene's build index.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public readonly List<Action> onClick = new List<Action>();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>What builds each scene, by build index; the host registers them.</summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        /// <summary>At the end of the frame, destroys what DontDestroyOnLoad did not keep and builds the scene.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.scene_to_load = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser { get { return Active.localUser; } }
    }
}
