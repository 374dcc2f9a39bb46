// The home panels: daily sign-in, settings, coin shop, tip and mission popups.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Assets
    {
        /// <summary>
        /// Registers the daily, settings, coin shop, tips and mission popup prefabs.
        /// </summary>
        static void Panels()
        {
            Build.Prefab("prefab/ui/dailyPanel", () =>
            {
                DailyPanel p = Build.UI("dailyPanel", null, typeof(DailyPanel)).GetComponent<DailyPanel>();
                p.bg = (RectTransform)Build.UI("bg", p.transform).transform;
                // Seven day buttons, day1 to day7, go into btns before Fill, with day numbers 1 to
                // 7.
                for (int i = 0; i < 7; i++)
                {
                    p.btns[i] = Build.UI("day" + (i + 1), p.bg, typeof(DailyButton)).GetComponent<DailyButton>();
                    p.btns[i].day = i + 1;
                }
                // Fill also reaches the DailyButtons under the panel and fills their CurDay and
                // Collect fields.
                Build.Fill(p.gameObject);
                // The captions are set only after Fill has made CurDay and Collect.
                foreach (DailyButton b in p.btns)
                {
                    b.CurDay.AddComponent<Text>().text = "TODAY";
                    b.Collect.gameObject.AddComponent<Text>().text = "COLLECT";
                }
                PanelButton(p.bg, "sign", p.OnClickSign, "SIGN");
                return p.gameObject;
            });

            Build.Prefab("prefab/ui/settingPanel", () =>
            {
                SettingPanel p = Build.UI("settingPanel", null, typeof(SettingPanel)).GetComponent<SettingPanel>();
                p.bg = (RectTransform)Build.UI("bg", p.transform).transform;
                p.Sound = Switch(p.bg, "Sound", p.OnSoundClick);
                p.Music = Switch(p.bg, "Music", p.OnMusicClick);
                PanelButton(p.bg, "contrl", p.OnContrlClick, "CONTROL HAND");
                // Restore is kept as a GameObject.
                p.BtnRestore = PanelButton(p.bg, "BtnRestore", p.OnClickRestore, "RESTORE").gameObject;
                PanelButton(p.bg, "close", p.OnClickClose, "X");
                return p.gameObject;
            });

            Build.Prefab("prefab/ui/buyCoinPanel", () =>
            {
                BuyCoinPanel p = Build.UI("buyCoinPanel", null, typeof(BuyCoinPanel)).GetComponent<BuyCoinPanel>();
                p.bg = (RectTransform)Build.UI("bg", p.transform).transform;
                // The four item buttons are bound to OnClickItem1 to OnClickItem4, with their
                // prices as captions.
                PanelButton(p.bg, "item1", p.OnClickItem1, "5,000 coins $2.99");
                PanelButton(p.bg, "item2", p.OnClickItem2, "9,000 coins $4.99");
                PanelButton(p.bg, "item3", p.OnClickItem3, "20,000 coins $9.99");
                PanelButton(p.bg, "item4", p.OnClickItem4, "42,000 coins $19.99");
                // The video button is kept as a Button, and RemoveAd as a GameObject.
                p.video = PanelButton(p.bg, "video", p.OnClickItem5, "50 coins FREE");
                p.RemoveAd = PanelButton(p.bg, "RemoveAd", p.OnClickItem6, "REMOVE ADS $0.99").gameObject;
                PanelButton(p.bg, "close", p.OnClickClose, "X");
                return p.gameObject;
            });

            Build.Prefab("prefab/ui/tipsPanel", () =>
            {
                CompleteTip t = Build.UI("tipsPanel", null, typeof(CompleteTip)).GetComponent<CompleteTip>();
                // The tips panel is built entirely from its fields by Fill.
                Build.Fill(t.gameObject);
                return t.gameObject;
            });

            Build.Prefab("prefab/ui/missionPanel", () =>
            {
                MissionPanel p = Build.UI("missionPanel", null, typeof(MissionPanel)).GetComponent<MissionPanel>();
                p.bg = (RectTransform)Build.UI("bg", p.transform).transform;
                // pic1 to pic4 are added to the pics list in order.
                for (int i = 1; i <= 4; i++) p.pics.Add(Build.UI("pic" + i, p.bg));
                p.MissionTitle = Build.Label(p.bg, "MissionTitle", "");
                p.MissionDesc = Build.Label(p.bg, "MissionDesc", "");
                p.MissionReward = Build.Label(p.bg, "MissionReward", "");
                // The mid button is made first. Its label, ButtonTxt, is the field that gets
                // stored.
                p.ButtonTxt = Build.Label(Build.Button(p.bg, "mid", p.OnClickMid).transform, "ButtonTxt", "");
                PanelButton(p.bg, "close", p.OnClickClose, "X");
                return p.gameObject;
            });
        }

        /// <summary>A button bound to a handler, with its caption.</summary>
        static Button PanelButton(Transform parent, string name, System.Action onClick, string text)
        {
            Button b = Build.Button(parent, name, onClick);
            // The caption is a child label named "Text".
            Build.Label(b.transform, "Text", text);
            return b;
        }

        /// <summary>A MyToggle switch with ON and OFF faces; one tap flips it and runs the panel's handler.</summary>
        static MyToggle Switch(Transform parent, string name, System.Action onClick)
        {
            MyToggle t = Build.UI(name, parent, typeof(MyToggle)).GetComponent<MyToggle>();
            // The faces read the name in upper case, so "Sound" gives "SOUND ON" and "SOUND OFF".
            t.on = Build.Label(t.transform, "on", name.ToUpper() + " ON").gameObject;
            t.off = Build.Label(t.transform, "off", name.ToUpper() + " OFF").gameObject;
            // The toggle's own OnClick is added first, then the panel's handler. So one tap runs
            // both, in that order.
            Build.Bind(t, t.OnClick).onClick.AddListener(onClick);
            return t;
        }
    }
}
