// The shop scene: the bow, arrow and hero pages with their marks, the tabs, the coin count and back.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Assets
    {
        /// <summary>
        /// Registers the shop scene: a panel with tabs and three item pages.
        /// </summary>
        static void Shop()
        {
            Player.RegisterScene(SceneDefine.Scene_Shop, () =>
            {
                SceneShop scene = SceneRoot<SceneShop>("SceneShop");
                shopPanel shop = Build.UI("shopPanel", scene.UIRoot, typeof(shopPanel)).GetComponent<shopPanel>();
                Build.Button(shop.transform, "back", shop.OnClickBack);
                Build.Button(shop.transform, "coinButton", shop.OnClickCoin);
                Build.UI("coin", shop.transform, typeof(Text), typeof(CoinUpdater));
                // The three tabs each carry a Toggle and a ChildPanel, and only "bow" starts on.
                foreach (string tab in new[] { "bow", "arrow", "hero" })
                {
                    ChildPanel child = Build.UI(tab, shop.transform, typeof(Toggle), typeof(ChildPanel)).GetComponent<ChildPanel>();
                    child.name = tab;
                    child.GetComponent<Toggle>().isOn = tab == "bow";
                }
                // The item counts, 4, 6 and 10, match gong1 to gong4, arrow_1 to arrow_6 and Ren_1
                // to Ren_10.
                shop.BowPanel = ShopPage(shop, typeof(BowPanel), 4);
                shop.ArrowPanel = ShopPage(shop, typeof(ArrowPanel), 6);
                shop.HeroPanel = ShopPage(shop, typeof(HeroPanel), 10);
                // Only the bow page stays visible, matching the bow tab that starts on.
                shop.ArrowPanel.SetActive(false);
                shop.HeroPanel.SetActive(false);
            });
        }

        /// <summary>A page: arrows either side, the equip button holding the price, coin and equip label, and one mark per item.</summary>
        static GameObject ShopPage(shopPanel shop, Type type, int count)
        {
            // The page is named after its script type, such as "BowPanel".
            GameObject page = Build.UI(type.Name, shop.transform, type);
            Component script = page.GetComponent(type);
            // CreateDelegate binds the named instance method of the page's script as an Action. It
            // throws if no matching method exists.
            Func<string, Action> handler = m => (Action)Delegate.CreateDelegate(typeof(Action), script, m);
            Build.Button(page.transform, "left", handler("OnClickLeft"));
            Build.Button(page.transform, "right", handler("OnClickRight"));
            // Fill runs after the arrows are made. It supplies Equip, Price, Coin, EquipTxt and
            // the ShopToggleGroup that the lines below find by name.
            Build.Fill(page);
            Transform equip = page.transform.Find("Equip");
            Build.Bind(equip, handler("OnEquipClick"));
            // Price, Coin and EquipTxt move under Equip and keep their local values.
            foreach (string child in new[] { "Price", "Coin", "EquipTxt" }) page.transform.Find(child).SetParent(equip, false);
            ShopToggleGroup marks = page.GetComponentInChildren<ShopToggleGroup>();
            // There is one Toggle mark per item. For example, the bow page gets mark1 to mark4.
            for (int i = 1; i <= count; i++)
                marks.toggles.Add(Build.UI("mark" + i, marks.transform, typeof(Toggle)).GetComponent<Toggle>());
            return page;
        }
    }
}
