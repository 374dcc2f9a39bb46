// The game scene and the battle's prefabs: game panels, stage and win panels, heroes, arrows, target frames, hitables and the levels.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Assets
    {
        /// <summary>The hero's hand bone "L1" in the world; arrows leave it level, 2.3 ahead.</summary>
        const float HandX = -29f, HandY = 1.85f;

        /// <summary>Every hitable kind in level order (the first four take the die types in order); variants 0 loads the bare name.</summary>
        static readonly (string name, int variants, Target.HitableType type, Hitable.DieType die, int score, string mic)[] Kinds =
        {
            ("Fruite", 5, Target.HitableType.Fruite, Hitable.DieType.StayDie, 5, "battle_fruit"),
            ("Football", 0, Target.HitableType.Football, Hitable.DieType.MoveDie, 7, "ball"),
            ("Bottle", 3, Target.HitableType.Bottle, Hitable.DieType.BrokenDie, 6, "glass"),
            ("Balloon", 3, Target.HitableType.Balloon, Hitable.DieType.AnimDie, 8, "balloon"),
            ("Candy", 0, Target.HitableType.Candy, Hitable.DieType.StayDie, 5, "battle_sushi"),
            ("Basketball", 0, Target.HitableType.Basketball, Hitable.DieType.MoveDie, 7, "ball"),
            ("HuaPing_1", 0, Target.HitableType.HuaPing_1, Hitable.DieType.BrokenDie, 8, "glass"),
            ("Chips", 3, Target.HitableType.Chips, Hitable.DieType.AnimDie, 6, "chips"),
            ("Doll", 0, Target.HitableType.Doll, Hitable.DieType.StayDie, 6, "doll"),
            ("Baoling", 0, Target.HitableType.Baoling, Hitable.DieType.MoveDie, 9, "bowling"),
            ("ShuiHu", 0, Target.HitableType.ShuiHu, Hitable.DieType.BrokenDie, 9, "glass"),
            ("Grass", 0, Target.HitableType.Grass, Hitable.DieType.StayDie, 4, "grass"),
            ("MoFang", 0, Target.HitableType.MoFang, Hitable.DieType.MoveDie, 11, "cube"),
            ("HuaPing_2", 0, Target.HitableType.HuaPing_2, Hitable.DieType.BrokenDie, 10, "glass"),
        };

        /// <summary>
        /// Registers the battle scene builder and every battle prefab, and makes one LevelInfo per
        /// level. The levels are placed from the same hand constants that position the hero and the
        /// arrows.
        /// </summary>
        static void Battle()
        {
            // The builder makes the root with SceneBattle and its drawers and camera. It assigns
            // these fields before calling Fill, so Fill sees them as set and leaves them alone.
            Player.RegisterScene(SceneDefine.Scene_Battle, () =>
            {
                SceneBattle scene = SceneRoot<SceneBattle>("root");
                scene.Drawer = scene.gameObject.AddComponent<DrawGravityCurve>();
                scene.ballDrawer = scene.gameObject.AddComponent<BallDrawer>();
                // The ball the BallDrawer uses is a prefab template of a bare object named "ball",
                // made through Player.Prefab.
                scene.ballDrawer.ball = Player.Prefab(() => new GameObject("ball"));
                GameObject cam = Build.Go("MainCamera", scene.transform, typeof(Camera), typeof(LookArrow));
                // The MainCamera tag is what Unity's Camera.main looks for.
                cam.tag = "MainCamera";
                scene.LookCamera = cam.GetComponent<LookArrow>();
                // Fill only acts on fields that are still unassigned. It makes a child, named
                // after the field, for each remaining Component or GameObject field of the scripts
                // under the root.
                Build.Fill(scene.gameObject);
            });

            // The two game panels are built the same way and differ only in their prefab and
            // object names.
            GamePanel("gamePanel");
            GamePanel("gamePanelright");
            Pause();

            Build.Prefab("prefab/ui/stageinfoPanel", () =>
            {
                // A null parent makes the panel a top-level UI object. Its content goes under the
                // "bg" child.
                StageInfo p = Build.UI("stageinfoPanel", null, typeof(StageInfo)).GetComponent<StageInfo>();
                p.bg = (RectTransform)Build.UI("bg", p.transform).transform;
                // The five score labels start empty.
                p.level = Build.Label(p.bg, "level", "");
                p.TargetScore = Build.Label(p.bg, "TargetScore", "");
                p.TongScore = Build.Label(p.bg, "TongScore", "");
                p.SilverScore = Build.Label(p.bg, "SilverScore", "");
                p.GoldScore = Build.Label(p.bg, "GoldScore", "");
                PanelButton(p.bg, "OK", p.OnClickOK, "OK");
                return p.gameObject;
            });

            // The foreach variable is fresh on each pass, so each builder sees its own variant.
            // The passes give "prefab/ui/winPanel" and "prefab/ui/winPanel1".
            foreach (string variant in new[] { "", "1" })
                Build.Prefab("prefab/ui/winPanel" + variant, () =>
                {
                    WinPanel p = Build.UI("winPanel" + variant, null, typeof(WinPanel)).GetComponent<WinPanel>();
                    // Native is true only for winPanel1.
                    p.Native = variant == "1";
                    p.bg = (RectTransform)Build.UI("bg", p.transform).transform;
                    p.Score = Build.Label(p.bg, "Score", "");
                    p.Coin = Build.Label(p.bg, "Coin", "");
                    // The three medal labels, and the Next and Retry buttons, are stored as
                    // GameObjects. The menu button is bound but not kept in a field.
                    p.Copper = Build.Label(p.bg, "Copper", "COPPER").gameObject;
                    p.Silver = Build.Label(p.bg, "Silver", "SILVER").gameObject;
                    p.Gold = Build.Label(p.bg, "Gold", "GOLD").gameObject;
                    p.Next = PanelButton(p.bg, "Next", p.OnClickNext, "NEXT").gameObject;
                    p.Retry = PanelButton(p.bg, "Retry", p.OnClickRetry, "RETRY").gameObject;
                    PanelButton(p.bg, "menu", p.OnClickMenu, "MENU");
                    return p.gameObject;
                });

            // This registers hero prefabs GG1 and GG2.
            foreach (int id in new[] { 1, 2 })
                Build.Prefab("prefab/hero/GG" + id, () =>
                {
                    GameObject go = Build.Go("GG" + id, null, typeof(Animator), typeof(CombineHero), typeof(HeroAct));
                    // The hero stands at x = HandX = -29.
                    go.transform.position = new Vector3(HandX, 0, 0);
                    // A yaw of 90 degrees turns the object's local +Z toward world +X.
                    go.transform.eulerAngles = new Vector3(0, 90, 0);
                    // The L1 bone sits HandY = 1.85 up, so the hand is at world (-29, 1.85, 0).
                    Build.Go("L1", go.transform).transform.localPosition = new Vector3(0, HandY, 0);
                    return go;
                });

            for (int id = 1; id <= 6; id++)
            {
                // The name is declared inside the loop body, so each builder captures its own
                // "arrow_1" to "arrow_6" rather than the shared loop counter.
                string name = "arrow_" + id;
                Build.Prefab("prefab/arrow/" + name, () =>
                {
                    // Made where SceneBattle launches it, so its first move is a short one.
                    Arrow a = Build.Go(name, null, typeof(Rigidbody), typeof(Arrow)).GetComponent<Arrow>();
                    // The rigidbody is kinematic, so physics does not move the arrow on its own.
                    a.GetComponent<Rigidbody>().isKinematic = true;
                    // The arrow starts at x = -29 + 2.3 = -26.7 and at the hand's height of 1.85.
                    a.transform.position = new Vector3(HandX + 2.3f, HandY, 0);
                    // The same 90 degree yaw points the head's local +Z toward world +X.
                    a.transform.eulerAngles = new Vector3(0, 90, 0);
                    // The head carries a 0.1 box collider at z = +0.4, and the tail is at z =
                    // -0.4. That puts the two 0.8 apart along the arrow.
                    a.ArrowHead = Build.Go("ArrowHead", a.transform, typeof(BoxCollider)).transform;
                    a.ArrowHead.localPosition = new Vector3(0, 0, 0.4f);
                    a.ArrowHead.GetComponent<BoxCollider>().size = Vector3.one * 0.1f;
                    a.ArrowTail = Build.Go("ArrowTail", a.transform).transform;
                    a.ArrowTail.localPosition = new Vector3(0, 0, -0.4f);
                    return a.gameObject;
                });
            }

            // One frame prefab is registered per FrameType value, under its enum name.
            foreach (Target.FrameType frame in Enum.GetValues(typeof(Target.FrameType)))
                Build.Prefab("prefab/boom/" + frame, () =>
                {
                    Target t = Build.Go(frame.ToString(), null, typeof(Target)).GetComponent<Target>();
                    t.TableType = frame;
                    return t.gameObject;
                });

            foreach (var kind in Kinds)
                for (int v = 1; v <= Math.Max(1, kind.variants); v++)
                {
                    string name = kind.variants > 0 ? kind.name + "_" + v : kind.name;
                    Build.Prefab("prefab/boom/" + name, () =>
                    {
                        GameObject go = Build.Go(name, null, typeof(BoxCollider), typeof(Hitable));
                        // Each hitable is tagged "Target" and gets a 0.5 box collider.
                        go.tag = "Target";
                        go.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
                        Hitable h = go.GetComponent<Hitable>();
                        h.selfType = kind.type;
                        h.dieType = kind.die;
                        h.score = kind.score;
                        h.micStr = kind.mic;
                        // BrokenDie adds three "piece" children with rigidbodies to childs.
                        // AnimDie adds a MeshRenderer and an "effect" particle child. StayDie and
                        // MoveDie put a Rigidbody on the root.
                        if (kind.die == Hitable.DieType.BrokenDie)
                            for (int i = 0; i < 3; i++)
                                h.childs.Add(Build.Go("piece" + i, go.transform, typeof(Rigidbody)).GetComponent<Rigidbody>());
                        else if (kind.die == Hitable.DieType.AnimDie)
                        {
                            go.AddComponent<MeshRenderer>();
                            Build.Go("effect", go.transform, typeof(ParticleSystem));
                        }
                        else go.AddComponent<Rigidbody>();
                        // This covers the pieces too, so nothing falls until it is made
                        // non-kinematic.
                        foreach (Rigidbody r in go.GetComponentsInChildren<Rigidbody>()) r.isKinematic = true;
                        return go;
                    });
                }

            // One rule: level id stands farther (10 m to 20 m) and takes a stronger draw (45 % to
            // 80 %); the hitable sits where a level shot at that draw comes down.
            for (int id = 1; id <= GameShare.LevelMax; id++)
            {
                // The kinds cycle in table order. With 14 kinds, level 15 takes Fruite again.
                var kind = Kinds[(id - 1) % Kinds.Length];
                // t runs from 0 at level 1 to 1 at LevelMax.
                float t = (id - 1) / (float)(GameShare.LevelMax - 1);
                LevelInfo level = ScriptableObject.CreateInstance<LevelInfo>();
                level.name = "level_" + id;
                level.levelId = id;
                // sceneId cycles 1, 2, 3, 1 and so on.
                level.sceneId = 1 + (id - 1) % 3;
                level.arrowNum = 3;
                level.HitableType = kind.name;
                // Balloon levels get "Air". Other levels get "Table" on odd ids and "Barrel" on
                // even ones. For example, level 2 (Football) gets Barrel, level 3 (Bottle) gets
                // Table, and level 4 (Balloon) gets Air.
                level.TargetType = kind.type == Target.HitableType.Balloon ? "Air" : id % 2 == 1 ? "Table" : "Barrel";
                level.TargetDistance = level.HitableDistance = 10f + 10f * t;
                // The draw fraction goes from 0.45 at t = 0 to 0.80 at t = 1. The speed is 5 plus
                // StrenthLimite times that fraction, all scaled by 1.25.
                float speed = (5f + GameConfig.StrenthLimite * (0.45f + 0.35f * t)) * 1.25f;
                // The reach is the horizontal run from x = -29 + 2.7 = -26.3 to PreLen plus the
                // level's distance.
                float reach = GameConfig.PreLen + level.HitableDistance - (HandX + 2.7f);
                // The drop is the square of reach over speed. For example, a reach/speed of 2
                // gives a height of 1.85 - 4 = -2.15.
                level.HitableHeight = HandY - Mathf.Pow(reach / speed, 2);
                // The task scores are 1, 2 and 3 times the kind's score. Fruite's 5 gives 5, 10
                // and 15.
                level.taskOneScore = kind.score;
                level.taskTwoScore = 2 * kind.score;
                level.taskThreeScore = 3 * kind.score;
                Resources.Register("levels/level_" + id, level);
            }
        }

        /// <summary>A game panel: HUD, the power control, the guide, the hit result and the aim shown over the hand.</summary>
        static void GamePanel(string name)
        {
            Build.Prefab("prefab/ui/" + name, () =>
            {
                // The CanvasGroup's alpha starts at 0, so the panel begins invisible.
                ViewGame view = Build.UI(name, null, typeof(ViewGame), typeof(CanvasGroup)).GetComponent<ViewGame>();
                view.canvas = view.GetComponent<CanvasGroup>();
                view.canvas.alpha = 0f;
                // Power and guide are built by hand before Fill, so Fill skips them.
                view.Power = Build.UI("PowerButton", view.transform, typeof(PowerButton)).GetComponent<PowerButton>();
                view.guide = Build.UI("guide", view.transform, typeof(Guide)).GetComponent<Guide>();
                view.guide.step1 = Build.Label(view.guide.transform, "step1", "PRESS AND DRAG").gameObject;
                Build.UI("hand", view.guide.step1.transform, typeof(Image), typeof(HandAct));
                view.guide.step2 = Build.Label(view.guide.transform, "step2", "RELEASE TO SHOOT").gameObject;
                // Both guide steps start hidden.
                view.guide.step1.SetActive(false);
                view.guide.step2.SetActive(false);
                ResTxt res = Build.UI("ResTxt", view.transform, typeof(Image), typeof(ResTxt)).GetComponent<ResTxt>();
                res.self = res.GetComponent<Image>();
                // Every slot of sprits gets an empty Sprite named score_0, score_1 and so on. This
                // uses whatever length the array already has.
                for (int i = 0; i < res.sprits.Length; i++) res.sprits[i] = new Sprite { name = "score_" + i };
                // Fill runs after the hand-built parts. It makes named children for the fields
                // still unset, whose objects the lines below then move, hide and bind.
                Build.Fill(view.gameObject);
                // Passing false keeps local values when reparenting the angle under angleText and
                // the power under strenthText.
                view.angle.transform.SetParent(view.angleText.transform, false);
                view.Power.power.transform.SetParent(view.strenthText.transform, false);
                view.Power.touchPoint.gameObject.SetActive(false);
                // Where the hand shows on the screen from the camera's rest pose.
                view.DirDisplay.localPosition = new Vector3(200f, 463f, 0);
                // The aim display and both texts start hidden.
                foreach (GameObject go in new[] { view.DirDisplay.gameObject, view.angleText, view.strenthText }) go.SetActive(false);
                // Bind adds a Button and a ButtonSound to pause if they are missing, then adds the
                // handler.
                Build.Bind(view.pause, view.OnPauseClick);
                // Back and shoot are new buttons rather than filled fields.
                Build.Button(view.transform, "back", view.OnClickBack);
                Build.Button(view.transform, "shoot", view.OnClickShoot);
                return view.gameObject;
            });
        }
    }
}
