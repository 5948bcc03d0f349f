// Stand-in for the Unity player: the host's part. It points the game at the stand-in server, holds the table
// of each scene's root components (the scene files are not part of the project), loads the first scene and
// runs frames, taking a person's touches as typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Object = UnityEngine.Object;

namespace Player
{
    public static class Host
    {
        /// <summary>Each scene's root components. Boot's managers are one object the game keeps across scenes.</summary>
        public static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>
        {
            ["Boot"] = new[]
            {
                typeof(ApplicationManager), typeof(SoundManager), typeof(LocalizedTextManager), typeof(FontManager),
                typeof(MessageManager), typeof(WWWManager), typeof(PlayerManager), typeof(TutorialManager),
                typeof(DialogManager), typeof(FadeManager), typeof(SceneManager), typeof(AdManager),
                typeof(TemporaryManager), typeof(ThreadManager), typeof(ValidFuncManager), typeof(PurchaseManager),
                typeof(PoolManager), typeof(SkillFactory), typeof(MonsterFactory), typeof(MonsterIconFactory), typeof(MonsterAssetFactory),
                typeof(DungeonFactory),
            },
            ["Title"] = new[] { typeof(TitleManager), typeof(TitleSceneController) },
            ["Game"] = new[]
            {
                typeof(GameManager), typeof(EffectFactory), typeof(BallFactory), typeof(GimmickFactory),
                typeof(MonsterHPBarFactory), typeof(GameController), typeof(GameSceneController),
            },
            ["Tutorial"] = new[] { typeof(TutorialEventController) },
        };

        public static StandIn.GameServer Server;

        static readonly Type[] HomeTabs =
        {
            typeof(HomeViewController), typeof(TargetViewController), typeof(MonsterViewController), typeof(PurchaseViewController),
            typeof(GachaViewController), typeof(FriendTabViewController), typeof(CampaignTabController), typeof(MonsterInfoViewController), typeof(ResultViewController), typeof(ScoutTabViewController),
        };

        /// <summary>A blank prefab holding one component.</summary>
        static GameObject Prefab(Type component)
        {
            if (component == null) return null;
            GameObject prefab = Placeholders.CreatePrefab(component);
            if (component == typeof(MonsterViewController)) MonsterTopCells(prefab);
            return prefab;
        }

        static GameObject AreaLayout(string name)
        {
            GameObject layout = Placeholders.CreateAsset(name), chucker = Placeholders.CreateAsset("chucker"), hole = Placeholders.CreateAsset("collider");
            chucker.transform.SetParent(layout.transform, false);
            chucker.transform.localPosition = new Vector3(5f, -9.5f, 0f);
            hole.transform.SetParent(chucker.transform, false);
            chucker.GetComponent<ChuckerModel>().IsDestoryBall = true;
            chucker.GetComponent<ChuckerController>();
            hole.GetComponent<BoxCollider2D>().isTrigger = true;
            hole.GetComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
            hole.GetComponent<GimmickCollider>().GimmickRoot = chucker;
            // The spawn points where boxes and keys drop: a column on the shot balls' way down to the chucker.
            for (int i = 0; i < 9; i++)
            {
                GameObject point = Placeholders.CreateAsset("spawnPoint");
                point.transform.SetParent(layout.transform, false);
                point.transform.localPosition = new Vector3(5f, -1.5f - 0.75f * i, 0f);
                point.GetComponent<SpawnPoint>();
            }
            // A grave stone for each card of the team, aside from the chucker (a fallen card's; a continue breaks them).
            for (int i = 0; i < 4; i++)
            {
                GameObject stone = Placeholders.CreateAsset("graveStone");
                stone.transform.SetParent(layout.transform, false);
                stone.transform.localPosition = new Vector3(-3f + 2f * i, -10f, 0f);
                stone.GetComponent<BoxCollider2D>();
                stone.GetComponent<GimmickGraveStoneController>();
            }
            return layout;
        }

        /// <summary>A drop box (heart, mana, ball) or fever key: its model of that type and its clips (show; hide, when its
        /// time is up; dead, when broken).</summary>
        static EffectFactory.EffectInfo DropItem(DropItemModel.eDropItemType type)
        {
            GameObject box = Placeholders.CreateAsset(type + "Box");
            var model = box.GetComponent<DropItemModel>();
            model.DropType = type;
            model.AnimationObject = box;
            // Its sprite's collider takes the hits (the ball goes on through); it flies itself to its spawn point.
            model.CollideObject = box.GetComponent<tk2dSprite>().boxCollider2D;
            model.CollideObject.isTrigger = true;
            model.CollideObject.GetComponent<GimmickCollider>().GimmickRoot = box;
            box.GetComponent<DamageTrailer>().TrailObject = box;
            foreach (string clip in new[] { "Show", "Hide", "Dead" }) box.GetComponent<Animation>().AddClip(new AnimationClip(), clip);
            return new EffectFactory.EffectInfo { EffectPrefab = box, PoolSize = 1 };
        }

        /// <summary>The monster top screen's prefab holds its menu's cells, each button tagged with its page (in the order of
        /// MonsterTopViewController's page types).</summary>
        static void MonsterTopCells(GameObject prefab)
        {
            var topView = prefab.transform.Find("monsterTopView").GetComponent<UISubViewPrefab>();
            var view = (GameObject)typeof(UISubViewPrefab).GetField("viewPrefab", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(topView);
            string[] pages = { "team", "training", "evolution", "coupling", "sell", "box", "limitBreak" };
            for (int i = 0; i < pages.Length; i++)
            {
                GameObject cell = Placeholders.CreateAsset(pages[i] + "Cell");
                cell.transform.SetParent(view.transform, false);
                cell.GetComponent<UIScrollCellController>();
                cell.GetComponent<tk2dButtonPhysics2D>().TagID = i;
            }
        }

        /// <summary>Data folders, resources and the server; the server's URL comes from GAME_SERVER_URL.</summary>
        public static void Setup(string dataFolder, string resources)
        {
            Application.persistentDataPath = Path.Combine(dataFolder, "persistent");
            Application.temporaryCachePath = Path.Combine(dataFolder, "cache");
            Application.dataPath = Path.Combine(dataFolder, "data");
            foreach (string folder in new[] { Application.persistentDataPath, Application.temporaryCachePath, Application.dataPath })
                Directory.CreateDirectory(folder);
            Resources.root = resources;
            Engine.SceneNames = Enum.GetNames(typeof(SceneManager.eSceneType)).ToList();
            // The animator's states are named in its controller asset, which is not here: blank names, as many as the game plays.
            Placeholders.Given[(typeof(AnimatorPlayer), nameof(AnimatorPlayer.TagNames))] = () => Enumerable.Range(0, 16).Select(i => "State" + i).ToArray();
            // The home's tab pages, at the indexes the game selects them by (eTitleMainTabID).
            Placeholders.Given[(typeof(UITabController), nameof(UITabController.TabPrefabs))] = () => HomeTabs.Select(Prefab).ToArray();
            // The events the tutorial's prologue and epilogue clips call, in their prefabs' animations.
            Animator.ClipEvent = (animator, trigger) => trigger == "EndCoupling" ? "ToTitle"
                // A drop box's dead clip shows what it gives and releases it; its hide clip releases it.
                : animator.GetComponents<DropItemController>().Length > 0 ? (trigger == "Dead" ? "ShowItemEffect DestroyGimmick" : trigger == "Hide" ? "DestroyGimmick" : null)
                // A card's attack clip ends the attack and sends the effect back to its card (which a trade waits for).
                : animator.GetComponents<AttackEffectController>().Length > 0 ? (trigger == "Attack" ? "OnFinishAttackEvent Shutdown" : null)
                : trigger != "" ? null
                : animator.GetComponents<TutorialPrologueController>().Length > 0 ? "ToGame"
                : animator.GetComponents<TutorialEpilogueController>().Length > 0 ? "OpenCoupling"
                : animator.GetComponents<PowerChargerController>().Length > 0 ? "OnTrigger"
                // An enemy's summoned minion (its trail on a child) hits when it reaches the card (after its finish has pooled it).
                : animator.GetComponentsInChildren<DamageTrailer>(true).Length > 0 ? "OnTrigger" : null;
            // How many of its prefab a sub view list lays out: as many as the longest list a screen fills (the monster
            // sale's ten; the login bonus calendar's week); none for the team screen's pages, which it makes itself (five).
            Placeholders.Given[(typeof(UISubViewPrefabList), "objectCount")] = () => Placeholders.Filling.name == "teamCellLayouter" ? 0 : 10;
            // The login calendar's state checker is on the object its animation plays, which gets the clip's finish.
            Placeholders.Given[(typeof(LoginBonusCalendarController), "stateChecker")] = () => ((Component)typeof(LoginBonusCalendarController)
                .GetField("animationPlayer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Placeholders.Filling)).gameObject.GetComponent<AnimatorStateChecker>();
            // The monster checks' state checkers are on the object their animation plays, which gets the clip's finish.
            foreach (Type check in new[] { typeof(MonsterTrainingCheckViewController), typeof(MonsterEvolutionCheckViewController), typeof(MonsterLimitBreakCheckViewController), typeof(MonsterCouplingCheckViewController) })
                Placeholders.Given[(check, "animatorStateChecker")] = () => ((Component)check.GetField("animatorPlayer", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(Placeholders.Filling)).gameObject.GetComponent<AnimatorStateChecker>();
            // A page view (the home's banners) pages sideways.
            Placeholders.Given[(typeof(UIPageViewController), nameof(UIScrollViewController.ScrollDirection))] = () => eScrollDirection.Horizon;
            // Prefab arrays the game indexes: the sortie team cell's icon slots, the battle's four card slots and the helper's.
            Placeholders.GivenLength[(typeof(SortieTeamCellController), "subMonsters")] = 4;
            Placeholders.GivenLength[(typeof(PlayerTeamController), "cardsObject")] = 5;
            // A team member's two pages of status that its touch flips.
            Placeholders.GivenLength[(typeof(MonsterTeamMemberController), "pages")] = 2;
            // The team organizing screen's four member slots.
            Placeholders.GivenLength[(typeof(MonsterTeamOrganizeController), "teamMembers")] = 4;
            // A help's pages (a prefab container): at least one.
            Placeholders.GivenLength[(typeof(PrefabContainer), "prefabs")] = 1;
            // The training's six material slots (the code's array of six, each an object in the prefab).
            Placeholders.GivenLength[(typeof(MonsterTrainingDirectionViewController), "foodObjects")] = 6;
            // The training's direction plays its start and end on its own root's animator (which its state checker sits on).
            Placeholders.GivenWith[typeof(MonsterTrainingDirectionViewController)] = typeof(Animator);
            // The evolution's and the limit break's five material slots (the code's arrays of five, each an object in the prefab).
            Placeholders.GivenLength[(typeof(MonsterEvolutionDirectionViewController), "materialMonsterParent")] = 5;
            Placeholders.GivenLength[(typeof(MonsterLimitBreakDirectionViewController), "materialInstanceParent")] = 5;
            Placeholders.GivenLength[(typeof(MonsterLimitBreakDirectionViewController), "materialSprites")] = 5;
            Placeholders.GivenLength[(typeof(PlayerTeamController), "cardTargets")] = 5;
            // The helper card's cost gauge: its six slots (MaxCost).
            foreach (string gauge in new[] { "costBases", "costInners" })
                Placeholders.GivenLength[(typeof(HelperMonsterCardController), gauge)] = HelperMonsterCardController.MaxCost;
            // The enemies' HP bars, one per size (S, M, L, LL); the attacker gimmick, made by its model.
            Placeholders.GivenLength[(typeof(MonsterHPBarFactory), nameof(MonsterHPBarFactory.HPBars))] = 4;
            // The game UI's player team is the scene's one, which GameController holds.
            Placeholders.Given[(typeof(GameUIController), nameof(GameUIController.PlayerTeam))] = () => Object.FindObjectOfType<GameController>()?.PlayerTeamObject;
            // The enemies' positions: six, and the half steps between them.
            Placeholders.GivenLength[(typeof(EnemyLayoutController), nameof(EnemyLayoutController.Alignment))] = 6;
            Placeholders.GivenLength[(typeof(EnemyLayoutController), nameof(EnemyLayoutController.HalfAlignment))] = 6;
            Placeholders.GivenWith[typeof(AttackerController)] = typeof(AttackerModel);
            // An effect's state checker sits on its animator, whose clip ends with the checker's finish.
            Placeholders.GivenWith[typeof(AnimatorStateChecker)] = typeof(Animator);
            // The game over screen's checker sits on its legacy animation (no animator), whose clip ends with its finish once.
            Placeholders.Given[(typeof(GameUIController), nameof(GameUIController.GameOverPrefab))] = () => Placeholders.CreateAsset("GameOverPrefab").AddComponent<AnimatorStateChecker>().gameObject;
            // The ball prefabs, each of the type the ball factory keys its pools by (the helper's, its own controller).
            string[] balls = { "NormalBall", "RushBall", "AntiMinionBall", "SlowBall", "DownBall", "BlueberryBall", "HelperBall" };
            for (int i = 0; i < balls.Length; i++)
            {
                var tag = (BallFactory.eBallTag)(i + 1);
                Placeholders.Given[(typeof(BallFactory), balls[i])] = () =>
                {
                    GameObject ball = Prefab(tag == BallFactory.eBallTag.HelperBall ? typeof(HelperBallController) : typeof(BallController));
                    typeof(BallController).GetField("ballType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ball.GetComponent<BallController>(), tag);
                    ball.AddComponent<Rigidbody2D>();
                    ball.AddComponent<CircleCollider2D>();
                    ball.tag = BallController.Tag;
                    return new PooledObject { Prefab = ball, PoolSize = 1 };
                };
            }
            // The battle's shot handle: a box low on the screen, away from the menu and the cards (a touch at 360 240).
            Placeholders.Given[(typeof(PlayerTeamController), "handle")] = () =>
            {
                var box = (BoxCollider2D)Placeholders.CreateRoot(typeof(BoxCollider2D), "handle");
                box.transform.SetParent(Placeholders.Filling.transform, false);
                box.transform.localPosition = new Vector3(0f, -4f, 0f);
                box.size = new Vector2(6f, 2f);
                // Its slider spans the box (across: the power), seen by the scene's camera (its Start finds it).
                var slider = box.GetComponent<UISlider>();
                slider.SliderBox = box;
                slider.RenderCamera = null;
                return box.GetComponent<TouchPointHandleController>();
            };
            // The drop boxes and fever keys the gimmick factory pools; the attacker's key lamps, one per key.
            foreach (DropItemModel.eDropItemType type in new[] { DropItemModel.eDropItemType.Heart, DropItemModel.eDropItemType.Mana, DropItemModel.eDropItemType.Ball, DropItemModel.eDropItemType.Fever })
                Placeholders.Given[(typeof(GimmickFactory), type.ToString().ToLower() + "Prefab")] = () => DropItem(type);
            Placeholders.GivenLength[(typeof(DropItemModel), nameof(DropItemModel.RankObjects))] = 3;
            Placeholders.GivenLength[(typeof(AttackerModel), nameof(AttackerModel.Keys))] = 3;
            // The tutorial's arrows at the fever keys, one per key.
            Placeholders.GivenLength[(typeof(TutorialController), "feverKeyArrows")] = 3;
            // An area's board (its layout prefab): a chucker below the ball's start, which takes each shot ball in as it falls.
            AssetBundle.Given = (name, type) => Regex.IsMatch(name, "^([A-Z]_)?Area([0-9]{3}|Tutorial)_01$") ? AreaLayout(name) : null;
            // The power an attack or a chucker sends to a card: its clip calls its finish (Fire) at its trigger.
            Placeholders.Given[(typeof(EffectFactory), nameof(EffectFactory.ConvertPowerEffect))] = () => new EffectFactory.EffectInfo { EffectPrefab = Prefab(typeof(PowerChargerController)) };
            // A card's skill points healed or spent, a turn's balls taken or added: the number's prefab holds its controller, set before it shows.
            foreach (string mana in new[] { "manaHealEffect", "manaDamageEffect", "curseEffect", "eiseleEffect" })
                Placeholders.Given[(typeof(EffectFactory), mana)] = () => new EffectFactory.EffectInfo { EffectPrefab = Placeholders.CreateAsset(mana).GetComponent<DamageEffectController>().gameObject };
            // The game UI and its pinball lie in the game scene's file: made (and started) before the game controller starts.
            Placeholders.Given[(typeof(GameController), nameof(GameController.GameUIControllerObject))] = () =>
            {
                var ui = (GameUIController)Placeholders.CreateRoot(typeof(GameUIController), "GameUIControllerObject");
                ui.transform.SetParent(Placeholders.Filling.transform, false);
                // The balls start on the board's right, above its chucker (clear of the team's and the enemies' sprites).
                ui.PinballObject.GetComponent<PinballController>().BallParent.transform.localPosition = new Vector3(5f, 0f, 0f);
                return ui.gameObject;
            };
            // A card's attack effect plays its own animation: a clip for each of its effect types, in their order.
            Placeholders.Given[(typeof(AttackEffectController), "animationPlayer")] = () =>
            {
                var clips = Placeholders.Filling.GetComponent<Animation>();
                foreach (string clip in Enum.GetNames(typeof(AttackEffectController.eEffectType))) clips.AddClip(new AnimationClip(), clip);
                return Placeholders.Filling.GetComponent<AnimationPlayer>();
            };
            // The monster info tab is made with the home (it is shown over the other tabs, after its Start).
            Placeholders.Given[(typeof(UITabController), "defaultCreateList")] = () => new[] { Array.IndexOf(HomeTabs, typeof(MonsterInfoViewController)) };
            // A sub-view's prefab is an asset of its own, as deep as any prefab (not nested under the screen that holds it).
            Placeholders.Given[(typeof(UISubViewPrefab), "viewPrefab")] = () => Placeholders.CreateAsset("viewPrefab");
            // The rows of a friend's event dungeons.
            foreach (string rows in new[] { "dungeonRows", "dungeonNameTexts", "staminaTexts" })
                Placeholders.GivenLength[(typeof(DungeonListController), rows)] = 3;
            // The present code's boxes: its 16 characters, four to a box.
            Placeholders.GivenLength[(typeof(PresentCodeViewController), "texts")] = 4;
            // The gacha's unveiling picks one of its four rarity effects by the monster's rarity.
            Placeholders.Given[(typeof(UnveilingController), "rareEffect")] = () => Enumerable.Range(0, 4).Select(i => Placeholders.CreateAsset("rareEffect" + i)).ToArray();
            Engine.SceneBuilder = BuildScene;
        }

        static void BuildScene(string name)
        {
            Type[] roots = Scenes[name];
            if (name == "Boot")
            {
                // Booting again starts the game over: the kept managers go, and new ones read the saves.
                var kept = Object.FindObjectOfType<ApplicationManager>();
                if (kept != null) Object.DestroyImmediate(kept.gameObject);
                Component app = Placeholders.CreateRoot(roots[0]);
                foreach (Type manager in roots.Skip(1))
                    Placeholders.CreateRoot(manager).transform.SetParent(app.transform, false);
                return;
            }
            foreach (Type root in roots) Placeholders.CreateRoot(root);
            var tabs = Object.FindObjectOfType<HomeTabController>();
            if (tabs == null) return;
            // The home's footer (prefab data): a button for each main tab (eTitleMainTabID, and the home at 0) that sends
            // Select with the tab's index to the tab controller, and a back button that sends it OnTabBack.
            var footer = new GameObject("footer");
            footer.transform.SetParent(tabs.transform.parent, false);
            FooterButton(footer, "home", tabs.gameObject, "Select", 0);
            foreach (eTitleMainTabID tab in Enum.GetValues(typeof(eTitleMainTabID)))
                FooterButton(footer, tab.ToString(), tabs.gameObject, "Select", (int)tab);
            FooterButton(footer, "back", tabs.gameObject, "OnTabBack", 0);
        }

        static void FooterButton(GameObject footer, string name, GameObject target, string message, int tag)
        {
            var go = new GameObject(name);
            go.transform.SetParent(footer.transform, false);
            go.AddComponent<BoxCollider2D>();
            var button = go.AddComponent<tk2dButtonPhysics2D>();
            button.targetObject = target;
            button.messageName = message;
            button.TagID = tag;
        }

        /// <summary>Loads the first scene and lets it settle.</summary>
        public static void Boot()
        {
            Engine.LoadScene(Engine.SceneNames[0]);
            Wait(120);
        }

        /// <summary>Runs frames; before each, the open requests are waited for, so an answer is in by the next frame.</summary>
        public static void Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                WWW.WaitAll();
                Engine.Frame();
            }
        }

        static IEnumerable<GameObject> Active()
        {
            return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.activeInHierarchy);
        }

        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        static IEnumerable<tk2dButtonPhysics2D> Buttons()
        {
            return Active().Select(g => g.GetComponents<tk2dButtonPhysics2D>().FirstOrDefault()).Where(b => b != null && b.enabled);
        }

        /// <summary>What the screen shows: each active text mesh's text and each active button's path.</summary>
        public static List<string> Show()
        {
            var lines = new List<string>();
            foreach (GameObject go in Active())
            {
                // Looked up without adding: a placeholder would make what it is asked for.
                var text = go.GetComponents<tk2dTextMesh>().FirstOrDefault();
                // The whole text: the prefab's character limit is not here.
                string shown = text == null || !text.enabled ? string.Empty : Regex.Replace(text.text, "\\^[cC][0-9a-fA-F]{8}|\\^[gG][0-9a-fA-F]{16}", string.Empty).Trim();
                if (shown.Length > 0) lines.Add("text   " + PathOf(go.transform) + ": " + shown.Replace("\n", " / "));
                var button = go.GetComponents<tk2dButtonPhysics2D>().FirstOrDefault();
                if (button != null && button.enabled) lines.Add("button " + PathOf(go.transform));
            }
            return lines;
        }

        /// <summary>A press and release on the active button whose path ends with path; false if there is none.</summary>
        public static bool Tap(string path)
        {
            // PATH@N is the Nth (from 0) of the buttons with that path, where clones share one.
            int index = path.LastIndexOf('@'), nth = index > 0 ? int.Parse(path.Substring(index + 1)) : -1;
            if (index > 0) path = path.Substring(0, index);
            var matches = Buttons().Where(b => PathOf(b.transform) == path || PathOf(b.transform).EndsWith("/" + path)).ToList();
            tk2dButtonPhysics2D button = nth < 0 ? matches.LastOrDefault() : matches.ElementAtOrDefault(nth);
            if (button == null) return false;
            var collider = button.GetComponents<Collider2D>().FirstOrDefault();
            Camera camera = button.viewCamera ?? Camera.main;
            Vector3 at = camera != null ? camera.WorldToScreenPoint(button.transform.position) : Vector3.zero;
            Physics2D.touchTarget = collider;
            Input.Feed(true, at);
            Wait(2);
            Input.Feed(false, at);
            Wait(2);
            Physics2D.touchTarget = null;
            Wait(60);
            return true;
        }

        /// <summary>Finishes the open on-screen keyboard with text.</summary>
        public static bool Type(string text)
        {
            if (!TouchScreenKeyboard.Finish(text)) return false;
            Wait(60);
            return true;
        }

        /// <summary>A raw touch at a screen position.</summary>
        public static void Mouse(string kind, float x, float y)
        {
            Input.Feed(kind == "down" ? true : kind == "up" ? (bool?)false : null, new Vector3(x, y, 0f));
            Wait(1);
        }

        /// <summary>Runs one typed command; answers what it prints.</summary>
        public static IEnumerable<string> Command(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1] : string.Empty;
            switch (parts[0])
            {
                case "": return new string[0];
                case "show": return Show();
                case "tap": return Tap(arg) ? new string[0] : new[] { "no active button ends with " + arg };
                case "type": return Type(arg) ? new string[0] : new[] { "no keyboard is open" };
                case "wait": Wait(int.TryParse(arg, out int n) ? n : 60); return new string[0];
                case "mouse":
                    string[] m = arg.Split(' ');
                    if (m.Length == 3 && float.TryParse(m[1], out float x) && float.TryParse(m[2], out float y)) { Mouse(m[0], x, y); return new string[0]; }
                    return new[] { "mouse down|move|up X Y" };
                default: return new[] { "commands: show, tap PATH, type TEXT, mouse down|move|up X Y, wait N" };
            }
        }
    }
}
