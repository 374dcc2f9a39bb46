// The hero and map scenes, and the hero prefabs every scene uses: models, body and bow skins, own and lock markers.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Assets
    {
        /// <summary>
        /// Registers the shop and showcase hero models, the skins, the markers, and the hero and
        /// map scenes.
        /// </summary>
        static void HeroMap()
        {
            foreach (string model in new[] { "GGShop1", "GGShop2", "GGzhanshi1", "GGzhanshi2" })
                Build.Prefab("prefab/hero/" + model, () =>
                {
                    GameObject go = Build.Go(model, null, typeof(Animator), typeof(CombineHero));
                    // All four models get ShopMode set. Their L1 bone stays at the origin, unlike
                    // on GG1 and GG2.
                    go.GetComponent<CombineHero>().ShopMode = true;
                    Build.Go("L1", go.transform);
                    return go;
                });
            // Ten body skins, Ren_1 to Ren_10, match the hero page's ten marks. The name is a
            // per-pass local, so each builder keeps its own.
            for (int i = 1; i <= 10; i++)
            {
                string name = "Ren_" + i;
                Build.Prefab("prefab/hero/" + name, () => Skin(name, "body"));
            }
            // Four bow skins, gong1 to gong4, match the bow page's four marks.
            for (int i = 1; i <= 4; i++)
            {
                string name = "gong" + i;
                Build.Prefab("prefab/bow/" + name, () => Skin(name, "bow"));
            }
            // The "own" and "lock" markers are bare particle objects.
            foreach (string marker in new[] { "own", "lock" })
                Build.Prefab("prefab/hero/" + marker, () => Build.Go(marker, null, typeof(ParticleSystem)));

            // This scene is registered under the literal key "hero".
            Player.RegisterScene("hero", () =>
            {
                SceneHero scene = SceneRoot<SceneHero>("SceneHero");
                ViewHero view = Build.UI("ViewHero", scene.UIRoot, typeof(ViewHero)).GetComponent<ViewHero>();
                // Fill runs before the lines below, which use canvas, left, right, btnBuy, price
                // and btnPlay.
                Build.Fill(view.gameObject);
                view.canvas.alpha = 0f;
                Build.Bind(view.left, view.ScrollToPre);
                Build.Bind(view.right, view.ScrollToNext);
                Build.Bind(view.btnBuy.transform, view.OnClickBuy);
                // The price label moves under the buy button and keeps its local values.
                view.price.transform.SetParent(view.btnBuy.transform, false);
                Build.Bind(view.btnPlay.transform, view.OnClickPlay);
                Build.Button(view.transform, "setting", view.OnClickSetting);
                Build.Button(view.transform, "back", view.OnClickBack);
                Build.Button(view.transform, "coinButton", view.OnClickCoin);
                // The coin label carries a Text and a CoinUpdater.
                Build.UI("coin", view.transform, typeof(Text), typeof(CoinUpdater));
            });

            Player.RegisterScene(SceneDefine.Scene_Map, () =>
            {
                SceneMap scene = SceneRoot<SceneMap>("SceneMap");
                ViewMap view = Build.UI("ViewMap", scene.UIRoot, typeof(ViewMap)).GetComponent<ViewMap>();
                // PageView and its content are built before Fill. ScrollContent points at that
                // same content, so Fill leaves both alone.
                view.view = Build.UI("PageView", view.transform, typeof(PageView)).GetComponent<PageView>();
                view.view.content = (RectTransform)Build.UI("content", view.view.transform).transform;
                view.ScrollContent = view.view.content;
                Build.Fill(view.gameObject);
                view.canvas.alpha = 0f;
                for (int id = 1; id <= GameShare.LevelMax; id++)
                {
                    // A new page opens every 12 levels. Id 1 makes page1, id 13 makes page2 (13 /
                    // 12 + 1), and id 25 makes page3.
                    if (id % 12 == 1) Build.UI("page" + (id / 12 + 1), view.ScrollContent);
                    // (id - 1) / 12 picks the page: ids 1 to 12 go to child 0, and id 13 goes to
                    // child 1. This holds because pages are added in order.
                    Block(view.ScrollContent.GetChild((id - 1) / 12), id);
                }
                Build.Button(view.transform, "play", view.OnClickPlay);
                Build.Button(view.transform, "setting", view.OnClickSetting);
                Build.Button(view.transform, "back", view.OnClickBack);
                Build.Button(view.transform, "coinButton", view.OnClickCoin);
                Build.UI("coin", view.transform, typeof(Text), typeof(CoinUpdater));
            });
        }

        /// <summary>A skin prefab: one SkinnedMeshRenderer with its mesh and material on a child of that name.</summary>
        static GameObject Skin(string name, string child)
        {
            GameObject go = Build.Go(name);
            SkinnedMeshRenderer r = Build.Go(child, go.transform, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
            // The mesh and the single material are new and named after the prefab.
            r.sharedMesh = new Mesh { name = name };
            r.sharedMaterials = new[] { new Material { name = name } };
            return go;
        }

        /// <summary>A level block: the lock, and the unlocked face with the level number and the medals.</summary>
        static void Block(Transform page, int id)
        {
            LevelBlock b = Build.UI("level" + id, page, typeof(LevelBlock)).GetComponent<LevelBlock>();
            // Bind gives the block a Button and a ButtonSound if they are missing.
            Build.Bind(b, b.OnClickLevel);
            b.SelectLock = Build.Label(b.transform, "SelectLock", "LOCK").gameObject;
            // The unlocked face holds the level label and a medal group with the three medal
            // labels.
            b.SelectUnlock = Build.UI("SelectUnlock", b.transform);
            b.SelectLevelTxt = Build.Label(b.SelectUnlock.transform, "SelectLevelTxt", "");
            b.SelectMedalImg = Build.UI("SelectMedalImg", b.SelectUnlock.transform);
            b.SelectTongImg = Build.Label(b.SelectMedalImg.transform, "SelectTongImg", "COPPER").gameObject;
            b.SelectSilverImg = Build.Label(b.SelectMedalImg.transform, "SelectSilverImg", "SILVER").gameObject;
            b.SelectGoldImg = Build.Label(b.SelectMedalImg.transform, "SelectGoldImg", "GOLD").gameObject;
        }
    }
}
