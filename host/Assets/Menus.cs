// The init, loading and start scenes.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Assets
    {
        /// <summary>
        /// Registers the init, loading and start scene builders.
        /// </summary>
        static void Menus()
        {
            Player.RegisterScene(SceneDefine.Scene_Init, () =>
            {
                SceneInit scene = SceneRoot<SceneInit>("SceneInit");
                // The view goes under UIRoot, the child SceneRoot makes.
                ViewInit view = Build.UI("ViewInit", scene.UIRoot, typeof(ViewInit)).GetComponent<ViewInit>();
                Build.Fill(view.gameObject);
                // The logo fades in from nothing.
                view.canvas.alpha = 0f;
            });

            // The loading scene's root carries SceneLoading itself and does not use SceneRoot, so
            // it has no UIRoot.
            Player.RegisterScene(SceneDefine.Scene_Loading, () =>
            {
                GameObject root = Build.UI("SceneLoading", null, typeof(SceneLoading));
                // Fill runs first so that scene.panel and the members used below are in place.
                Build.Fill(root);
                SceneLoading scene = root.GetComponent<SceneLoading>();
                scene.panel.canvas.alpha = 0f;
                // Fill's loop works from the scripts found when it was called. LoadingText is made
                // later, so it needs a Fill of its own.
                LoadingText text = Build.UI("LoadingText", scene.panel.NormalUI.transform, typeof(LoadingText)).GetComponent<LoadingText>();
                Build.Fill(text.gameObject);
                Build.Label(scene.panel.NormalUI.transform, "Label", "Loading...");
            });

            Player.RegisterScene(SceneDefine.Scene_Start, () =>
            {
                SceneStart scene = SceneRoot<SceneStart>("SceneStart");
                ViewStart view = Build.UI("ViewStart", scene.UIRoot, typeof(ViewStart)).GetComponent<ViewStart>();
                Build.Fill(view.gameObject);
                // The start view starts at alpha 0, like the other views.
                view.canvas.alpha = 0f;
                Build.Bind(view.daily, view.OnClickDaily);
                Build.Button(view.transform, "start", view.OnClickStart);
                Build.Button(view.transform, "setting", view.OnClickSetting);
                Build.Button(view.transform, "shop", view.OnClickShop);
                Build.Button(view.transform, "sound", view.OnSoundClick);
                Build.Button(view.transform, "music", view.OnMusicClick);
                Build.Button(view.transform, "coinButton", view.OnClickCoin);
                Build.UI("coin", view.transform, typeof(Text), typeof(CoinUpdater));
                // The mission button is likewise made after the first Fill, so it is filled
                // separately before its self button is bound.
                MissionButton mission = Build.UI("MissionButton", view.transform, typeof(MissionButton)).GetComponent<MissionButton>();
                Build.Fill(mission.gameObject);
                Build.Bind(mission.self, mission.OnClickMission);
                // CangetMission is a GameObject field, given a Text reading "MISSION".
                mission.CangetMission.AddComponent<Text>().text = "MISSION";
            });
        }
    }
}
