// The game scene as the engine would load it: every object with the components and the serialized fields
// that the scene gives them, made inactive first and then activated in order, so that each Awake sees its
// fields set.
using System.Collections.Generic;
using Lanroro;
using Model;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Scene builds the whole object tree in Make and keeps handles to the components that Program
    /// drives and prints.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// The key is the name passed to Add. Renaming an object afterwards, as the shop prices do,
        /// leaves its key unchanged.
        /// </summary>
        public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
        /// <summary>
        /// Holds only the roots that should start active, in the order Make added them.
        /// </summary>
        readonly List<GameObject> roots = new List<GameObject>();

        public GameData data;
        public GameObject boardObject;
        public BoardBuilder builder;
        public Board board;
        public Controller controller;
        public Reactor reactor;
        public TextManager text;
        public tk2dUIItem button;
        public HintEffect hintEffect;

        /// <summary>
        /// Nine packs; GameData gets one PackageInfomation per pack, with name and trueName equal.
        /// </summary>
        public static readonly string[] packNames = { "Meadow", "River", "Forest", "Hills", "Canyon", "Glacier", "Desert", "Volcano", "Challenge" };

        /// <summary>Starts the engine on the data folder and loads the game scene.</summary>
        public static Scene Load(string dataPath)
        {
            // The data folder is set before Engine.Reset, as in Program.EffectScene.
            Engine.dataPath = dataPath;
            Engine.Reset();
            Scene scene = new Scene();
            // Make builds every root inactive, and the roots are then activated in the order
            // added, starting with "Common".
            scene.Make();
            foreach (GameObject root in scene.roots) root.SetActive(true);
            return scene;
        }

        /// <summary>
        /// A root starts inactive and is queued for activation only if active is true. GameOver,
        /// LevelClear, HUDLevelClear and Shop therefore stay off. A child takes its own active flag
        /// directly and becomes active in the hierarchy once its root is activated.
        /// </summary>
        GameObject Add(string name, Transform parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent == null)
            {
                go.SetActive(false);
                if (active) roots.Add(go);
            }
            else
            {
                go.transform.parent = parent;
                go.SetActive(active);
            }
            objects[name] = go;
            return go;
        }

        /// <summary>
        /// The tk2dTextMesh is added before T, so TextInOut.Show finds the mesh.
        /// </summary>
        T Label<T>(string name, Transform parent) where T : Component
        {
            GameObject go = Add(name, parent);
            go.AddComponent<tk2dTextMesh>();
            return go.AddComponent<T>();
        }

        void Make()
        {
            GameObject common = Add("Common");
            Common commonConfig = common.AddComponent<Common>();
            commonConfig.configName = "Common";

            GameObject dataObject = Add("GameData");
            data = dataObject.AddComponent<GameData>();
            dataObject.AddComponent<DoNotDestroy>();
            data.packageNames = packNames;
            data.packageInfos = new PackageInfomation[packNames.Length];
            for (int i = 0; i < packNames.Length; i++)
                data.packageInfos[i] = new PackageInfomation { name = packNames[i], trueName = packNames[i] };

            GameCenter gameCenter = Add("GameCenter").AddComponent<GameCenter>();
            gameCenter.configName = "GameCenter";
            gameCenter.plugin = "GameCenterIOS";
            AdsManager ads = Add("AdsManager").AddComponent<AdsManager>();
            ads.configName = "Ads";
            ads.plugin = "AdsPluginDefault";
            ChartBoostManager chartBoost = Add("ChartBoostManager").AddComponent<ChartBoostManager>();
            chartBoost.configName = "ChartBoost";
            chartBoost.plugin = "ChartBoostPluginDefault";
            // Config level 0, and the bootstrapper's next level is 1.
            Add("AutoLoadConfigs").AddComponent<AutoLoadConfigs>().configsLevel = 0;
            Add("ConfigsBootstrapper").AddComponent<ConfigsBootstrapper>().nextLevel = 1;
            Add("LocalizationManager").AddComponent<LocalizationManager>();
            LocalizeGameObject title = Add("TitleLocalizer").AddComponent<LocalizeGameObject>();
            // The two profiles follow the two languages in order. Both object profiles are the
            // same instance, mapping the key "TitleObjects" to the Title object.
            title.fieldTypeStr = "{\"title\": true}";
            title.languages = new List<SystemLanguage> { SystemLanguage.English, SystemLanguage.French };
            title.profiles = new List<string> { "{\"title\": \"TitleObjects\"}", "{\"title\": \"TitleObjects\"}" };
            GameObject titleLabel = Add("Title");
            LocalizeObjectProfile titleObjects = new LocalizeObjectProfile { keys = new List<string> { "TitleObjects" }, values = new List<Object> { titleLabel } };
            title.objectProfiles = new List<LocalizeObjectProfile> { titleObjects, titleObjects };
            Add("SoundManager").AddComponent<SoundManager>();
            Add("AutoBGM").AddComponent<AutoBGM>();
            Add("AutoSFX").AddComponent<AutoSFX>();
            Add("Region").AddComponent<RegionManager>();

            // These three objects carry no components.
            Add("LxBoard");
            Add("RxBoard");
            Add("RightBoard");

            // All board components share one object, because BoardBlock.PlaceNextBox calls
            // GetComponent for both BoardBuilder and Board on its own object.
            boardObject = Add("Board");
            Transform boardT = boardObject.transform;
            builder = boardObject.AddComponent<BoardBuilder>();
            board = boardObject.AddComponent<Board>();
            boardObject.AddComponent<BoardBlock>();
            controller = boardObject.AddComponent<Controller>();
            reactor = boardObject.AddComponent<Reactor>();
            LevelSelection selection = boardObject.AddComponent<LevelSelection>();
            ButtonManager buttons = boardObject.AddComponent<ButtonManager>();
            AudioSource sfx = boardObject.AddComponent<AudioSource>();
            // The challenge panel is an inactive child of the board.
            selection.challengePanel = Add("ChallengePanel", boardT, false);

            // A 4 by 5 board has 20 cells, matching the 20 target transforms made below.
            board.columns = 4;
            board.rows = 5;
            board.anchor = Add("Anchor", boardT).transform;
            board.blockPrefab = BlockPrefab();
            // Controller and reactor both reach the builder; the reactor also gets the board and
            // the audio source.
            controller.boardB = builder;
            controller.velocity = 2f;
            reactor.boardB = builder;
            reactor.board = board;
            reactor.sfxPlayer = sfx;

            List<tk2dUIItem> items = new List<tk2dUIItem>();
            // One child per enum value, named after it, because ButtonManager.SetButton matches
            // item.gameObject.name against type.ToString(). This gives six children, from
            // StartHint to ShowAchievement.
            foreach (ButtonManager.buttonType type in System.Enum.GetValues(typeof(ButtonManager.buttonType)))
                items.Add(Add(type.ToString(), boardT).AddComponent<tk2dUIItem>());
            buttons.items = items.ToArray();
            GameObject back = Add("Back", boardT);
            back.AddComponent<tk2dUIItem>();
            back.AddComponent<ButtonBack>();
            // This is the item that Program.Tap passes to builder methods taking one tk2dUIItem.
            button = Add("Button", boardT).AddComponent<tk2dUIItem>();

            GameObject hud = Add("HUD");
            text = hud.AddComponent<TextManager>();
            text.boardB = builder;
            text.level = Label<TextInOut>("LevelLabel", hud.transform);
            text.move = Label<TextInOut>("MoveLabel", hud.transform);
            text.hintNum = new[] { Label<TextInOut>("HintLabel1", hud.transform), Label<TextInOut>("HintLabel2", hud.transform) };
            text.challengeHint = Label<TextInOut>("ChallengeHint", hud.transform);
            GameObject hintAdd = Engine.Prefab("HintAdd");
            hintAdd.AddComponent<tk2dTextMesh>();
            text.hintAddEffect = hintAdd.AddComponent<HintAdd>();
            // Targets are children of the anchor. For i below 16 they fill four columns in rows 1
            // to 4: i = 5 gives (1, 2, 0). Targets 16 to 19 lie along row 0: i = 17 gives (1, 0,
            // 0).
            text.targetTransforms = new Transform[20];
            for (int i = 0; i < 20; i++)
            {
                Transform target = Add("Target" + i, board.anchor).transform;
                target.localPosition = i < 16 ? new Vector3(i % 4, i / 4 + 1, 0) : new Vector3(i - 16, 0, 0);
                text.targetTransforms[i] = target;
            }
            // Each BuyHint object is tagged with its own name.
            for (int i = 1; i <= 5; i++) Add("BuyHint" + i, hud.transform).tag = "BuyHint" + i;
            Add("ChallengeStars", hud.transform).AddComponent<ChallengeStarsNum>().text = Label<TextInOut>("HighScoreLabel", hud.transform);
            StarManager starManager = Add("Stars", hud.transform).AddComponent<StarManager>();
            starManager.starMaxSize = 1f;
            starManager.starScaleTime = 0.1f;
            // Nine half-scale BackStar children of the Stars object.
            starManager.stars = new GameObject[9];
            for (int i = 0; i < 9; i++)
            {
                starManager.stars[i] = Add("BackStar" + i, starManager.transform);
                starManager.stars[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }

            // The tagged VarietyText holds the two challenge texts as inactive children.
            GameObject varietyText = Add("VarietyText", hud.transform);
            varietyText.tag = "VarietyText";
            Add("FirstChallengeText", varietyText.transform, false);
            Add("SecondChallengeText", varietyText.transform, false);

            // Both panels are inactive roots left out of roots, so Load does not turn them on.
            builder.gameover = Add("GameOver", null, false);
            builder.levelclear = Add("LevelClear", null, false);
            text.stars = new GameObject[3];
            text.moveStar = new FadeInOut[3];
            // Three move stars under LevelClear, with pop delays of 0, 0.2 and 0.4 seconds. The
            // Star objects and their FadeInOut components share the same index.
            for (int i = 0; i < 3; i++)
            {
                GameObject star = Add("MoveStar" + i, builder.levelclear.transform);
                Star pop = star.AddComponent<Star>();
                pop.scaleTime = 0.5f;
                pop.scaleMaxSize = 1.5f;
                pop.delayTime = 0.2f * i;
                text.moveStar[i] = star.AddComponent<FadeInOut>();
                text.stars[i] = star;
            }
            GameObject hudClear = Add("HUDLevelClear", null, false);
            builder.hudLevelClear = hudClear.AddComponent<HUDLevelClear>();
            builder.hudManager = hud;

            // The shop is an inactive root like the other panels.
            GameObject shopObject = Add("Shop", null, false);
            Shop shop = shopObject.AddComponent<Shop>();
            LoadShop loadShop = shopObject.AddComponent<LoadShop>();
            loadShop.shop = shop;
            shop.hintPricePanel = Add("Prices", shopObject.transform);
            // For i = 3, the key "Price3" maps to an object renamed "3", with a child named "1"
            // and a grandchild named "1" carrying a tk2dTextMesh. Under Prices the hierarchy names
            // run "1" to "5", while the dictionary keeps the original keys.
            for (int i = 1; i <= 5; i++)
            {
                Transform price = Add("Price" + i, shop.hintPricePanel.transform).transform;
                price.gameObject.name = i.ToString();
                Transform inner = Add("PriceButton" + i, price).transform;
                inner.gameObject.name = "1";
                GameObject label = Add("PriceLabel" + i, inner);
                label.name = "1";
                label.AddComponent<tk2dTextMesh>();
            }
            text.earnHint = shop;

            GameObject effect = Add("HintEffect");
            hintEffect = effect.AddComponent<HintEffect>();
            // The ring starts inactive; HintEffect.MoveRing shows it and Stop hides it.
            hintEffect.ring = Add("Ring", effect.transform, false);
            builder.hintEffect = hintEffect;

            // The builder holds the Hint component of the prefab, not the GameObject.
            GameObject hintPrefab = Engine.Prefab("Hint");
            Hint hint = hintPrefab.AddComponent<Hint>();
            hint.newSprite = hintPrefab.AddComponent<tk2dSprite>();
            hint.board = board;
            builder.hintPrefab = hint;
            // This is a separate scene object tagged "Hint", with its own sprite and a Hint bound
            // to the same board.
            GameObject taggedHint = Add("ChallengeHintMark");
            taggedHint.tag = "Hint";
            taggedHint.AddComponent<tk2dSprite>();
            taggedHint.AddComponent<Hint>().board = board;

            builder.textManager = text;
            builder.ls = selection;
            // Three guide toggles as roots; Print lists a guide only while its toggle IsOn.
            builder.guides = new[] { Add("Guide2").AddComponent<tk2dUIToggleButton>(), Add("Guide3").AddComponent<tk2dUIToggleButton>(), Add("Guide6").AddComponent<tk2dUIToggleButton>() };
            // The builder gets all six button types, the two leaderboard and achievement types for
            // challenges, and the type switch values 1 to 5.
            builder.buttons = (ButtonManager.buttonType[])System.Enum.GetValues(typeof(ButtonManager.buttonType));
            builder.challageButtons = new[] { ButtonManager.buttonType.ShowLeaderBoard, ButtonManager.buttonType.ShowAchievement };
            builder.typeSwitch = new[] { 1, 2, 3, 4, 5 };
        }

        /// <summary>
        /// Block and BoardBlock share the prefab object, and Frame becomes its child. The block's
        /// newSprite is the same sprite component as the view's baseSprite.
        /// </summary>
        Block BlockPrefab()
        {
            GameObject prefab = Engine.Prefab("Block");
            Block block = prefab.AddComponent<Block>();
            BoardBlock view = prefab.AddComponent<BoardBlock>();
            view.baseSprite = prefab.AddComponent<tk2dSprite>();
            GameObject frame = Engine.Prefab("Frame");
            frame.transform.parent = prefab.transform;
            view.frame = frame.AddComponent<tk2dSprite>();
            block.newSprite = view.baseSprite;
            return block;
        }

        /// <summary>Runs frames until the board has built, swapped and settled, for at most the given seconds.</summary>
        public bool Settle(float maxSeconds = 60f)
        {
            // One frame always runs first. RunUntil then waits for an unlocked controller and no
            // coroutines on the builder, reactor or controller, bounded by maxSeconds. Main
            // ignores the returned result.
            Engine.Frame();
            return Engine.RunUntil(() => !controller.locked && !Engine.HasCoroutines(builder) && !Engine.HasCoroutines(reactor) && !Engine.HasCoroutines(controller), maxSeconds);
        }

        public bool Showing(string name)
        {
            // An unknown name throws KeyNotFoundException. The result is true only when the object
            // and all of its parents are active.
            return objects[name].activeInHierarchy;
        }

        public string Label(string name)
        {
            // Only objects that carry a tk2dTextMesh can be read, such as those made by Label<T>.
            return objects[name].GetComponent<tk2dTextMesh>().text;
        }

        /// <summary>The board, top row first: a block's type, or '.' for an empty cell.</summary>
        public string BoardText()
        {
            if (board.matrix == null) return "";
            System.Text.StringBuilder rows = new System.Text.StringBuilder();
            // Rows run from rows - 1 down to 0, so the top row prints first. For the 4 by 5 board
            // this prints five lines of four characters, as long as every type is a single digit.
            for (int y = board.rows - 1; y >= 0; y--)
            {
                for (int x = 0; x < board.columns; x++)
                    rows.Append(board.matrix[x][y].type == 0 ? "." : board.matrix[x][y].type.ToString());
                rows.Append('\n');
            }
            return rows.ToString();
        }
    }
}
