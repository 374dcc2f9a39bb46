// The battle's pause panels: the pause page (resume, retry, menu, settings) and its settings page (sound, music, control hand).
using UnityEngine;

namespace Host
{
    public static partial class Assets
    {
        /// <summary>
        /// Registers pausePanel and pausePanel1, and only the second has Native set.
        /// </summary>
        static void Pause()
        {
            foreach (string variant in new[] { "", "1" })
                Build.Prefab("prefab/ui/pausePanel" + variant, () =>
                {
                    PausePanel p = Build.UI("pausePanel" + variant, null, typeof(PausePanel)).GetComponent<PausePanel>();
                    p.Native = variant == "1";
                    // The main page goes under bg. The settings page is its sibling, bgSetting,
                    // with its own sound and music switches and close button.
                    p.bg = (RectTransform)Build.UI("bg", p.transform).transform;
                    PanelButton(p.bg, "resume", p.OnClickResume, "RESUME");
                    PanelButton(p.bg, "retry", p.OnClickRetry, "RETRY");
                    PanelButton(p.bg, "menu", p.OnClickMenu, "MENU");
                    PanelButton(p.bg, "setting", p.OnClickSetting, "SETTINGS");
                    p.bgSetting = (RectTransform)Build.UI("bgSetting", p.transform).transform;
                    p.Sound = Switch(p.bgSetting, "Sound", p.OnSoundClick);
                    p.Music = Switch(p.bgSetting, "Music", p.OnMusicClick);
                    PanelButton(p.bgSetting, "contrl", p.OnContrlClick, "CONTROL HAND");
                    PanelButton(p.bgSetting, "close", p.OnClickClose, "X");
                    return p.gameObject;
                });
        }
    }
}
