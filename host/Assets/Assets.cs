// The game's assets written as code: scenes and prefabs, registered under the names and paths the scripts load.
using UnityEngine;

namespace Host
{
    public static partial class Assets
    {
        public static void Register()
        {
            Menus();
            Panels();
            HeroMap();
            Battle();
            Shop();
        }

        /// <summary>The scene's root with its script, and the UIRoot child that panels go under.</summary>
        static T SceneRoot<T>(string name) where T : SceneBase
        {
            GameObject go = Build.Go(name);
            T scene = go.AddComponent<T>();
            scene.UIRoot = Build.UI("UIRoot", go.transform).transform;
            return scene;
        }
    }
}
