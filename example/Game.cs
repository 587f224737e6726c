/*
 * Builds the whole game in code: MakeAssets first creates inactive, persistent prefabs and two
 * separate unit assets, then Start registers a menu scene and one battle scene per location, each
 * with a builder callback that fills the scene when it loads. The builders share the static prefab
 * and asset fields, so MakeAssets must run before any scene is loaded. Private serialized fields
 * are filled through chained Set calls that name the target field, and buttons are wired to
 * manager methods through onClick listeners. The level chosen in the menu reaches the battle only
 * through LevelManager's static properties, which GameManager reads.
 */
using GateDefence.AI;
using GateDefence.Managers;
using GateDefence.Managers.UI;
using GateDefence.ScriptableObjects;
using GateDefence.Unit;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelneRo.Patterns;

namespace GateDefence.Example
{
    // What the engine's scene, prefab, asset and animation files would hold: objects, components,
    // serialized values, references, button wiring and clip events. The art is blank placeholder sprites.
    public static class Game
    {
        public static readonly string[] Locations = { "Forest", "Desert", "Winter" };
        static readonly Color[] Themes = { Color.white, new Color(1f, 0.85f, 0.6f), new Color(0.75f, 0.85f, 1f) };

        static UnitsDataBase playerUnits, enemyUnits;
        static GameObject unitButton, levelButton, bird;

        // Registers the scenes, loads the menu and runs its first frames.
        public static void Start()
        {
            MakeAssets();
            Engine.AddScene("MainMenu", 0, BuildMenu);
            // Location i becomes scene i + 1, after the menu at 0, and is named after
            // Locations[i]; LevelManager.LoadLevel loads battles by that name, so the levelName
            // values set in BuildMenu must match these entries.
            for (int i = 0; i < Locations.Length; i++)
            {
                // Copied into a local so each lambda captures its own index; a C# for-loop
                // variable is shared across iterations, so capturing i directly would give every
                // builder the value Locations.Length.
                int location = i;
                Engine.AddScene(Locations[i], i + 1, () => BuildBattle(location));
            }
            SceneManager.LoadScene(0);
            Engine.Frame();
            Engine.Frame();
        }

        static void MakeAssets()
        {
            // The arrow and corpse prefabs are made first because ArcherPrefab wires them into
            // each unit.
            GameObject arrow = Prefab("Arrow");
            arrow.AddComponent<Projectile>();
            Picture("ArrowSprite", arrow.transform, "Arrow");
            GameObject corpse = Prefab("Corpse");
            corpse.AddComponent<DestroyRagdoll>();
            Picture("CorpseSprite", corpse.transform, "Corpse");
            GameObject archer = ArcherPrefab("Archer", arrow, corpse, 6f);
            GameObject crossbowman = ArcherPrefab("Crossbowman", arrow, corpse, 8f);

            // Both sides are built from the same two prefabs in the same order, so unit index 0 is
            // the archer and 1 the crossbowman in either asset.
            playerUnits = UnitsAsset(archer, crossbowman);
            enemyUnits = UnitsAsset(archer, crossbowman);

            bird = Prefab("Bird");
            bird.AddComponent<BirdController>();
            Picture("BirdSprite", bird.transform, "Bird");

            unitButton = Prefab("UnitButton");
            unitButton.AddComponent<Button>();
            // The Image is handed over as the icon field, so UpgradeUnitButton.Initialize can swap
            // its sprite later.
            unitButton.AddComponent<UpgradeUnitButton>().Set("icon", unitButton.AddComponent<Image>());

            // LevelManager.Start instantiates this prefab once per level and looks up
            // SelectLevelButton and Button on the copy's root, so both must sit on the root
            // object.
            levelButton = Prefab("LevelButton");
            levelButton.AddComponent<Button>();
            levelButton.AddComponent<SelectLevelButton>()
                .Set("text", Label("Number", levelButton.transform))
                .Set("difficultImage", Make("Difficulty", levelButton.transform).AddComponent<Image>())
                .Set("easy", Art("Easy")).Set("medium", Art("Medium")).Set("hard", Art("Hard"));
        }

        static GameObject ArcherPrefab(string name, GameObject arrow, GameObject corpse, float attackRadius)
        {
            GameObject unit = Prefab(name);
            GameObject body = Make("Body", unit.transform);
            body.AddComponent<SpriteRenderer>().sprite = Art(name);
            Animator anim = body.AddComponent<Animator>();
            // The Attack clip fires OnAttack and PlayClip at 0.5 seconds; animation events reach
            // components on the object that holds the Animator, which is why AttackEvent and
            // SoundEvent are added to Body and not to the unit root.
            anim.AddClip("Attack", 1f, new AnimationEvent(0.5f, "OnAttack"), new AnimationEvent(0.5f, "PlayClip", 0));
            body.AddComponent<AttackEvent>();
            body.AddComponent<SoundEvent>().Set("Clips", new[] { new AudioClip { name = "Bowstring" } });
            // Arrows spawn from this child, offset half a unit right and up from the unit's
            // origin.
            Transform point = Make("ArrowPoint", unit.transform).transform;
            point.localPosition = new Vector3(0.5f, 0.5f, 0);
            // searchRadius is always attackRadius + 4: 10 for the archer (6) and 12 for the
            // crossbowman (8).
            unit.AddComponent<Archer>().Set("arrow", arrow).Set("arrowInstancePoint", point).Set("anim", anim)
                .Set("deadPrefab", corpse).Set("attackRadius", attackRadius).Set("searchRadius", attackRadius + 4);
            return unit;
        }

        // Each side has its own asset, so the player's upgrades don't reach the enemy.
        static UnitsDataBase UnitsAsset(GameObject archer, GameObject crossbowman)
        {
            return ScriptableObject.CreateInstance<UnitsDataBase>()
                .Set("units", new[] { Production(archer, 50, 100, 10, 2, 4), Production(crossbowman, 80, 150, 14, 3, 6) });
        }

        static Production Production(GameObject product, int price, int priceForUpgrade, int hp, int minDamage, int maxDamage)
        {
            // The icon sprite is named after the product plus "Icon", for example "ArcherIcon";
            // levelsCharacteristics holds the base stats that PlayerManager steps up once per
            // upgrade level when a unit is bought.
            return new Production().Set("product", product).Set("icon", Art(product.name + "Icon"))
                .Set("price", price).Set("priceForUpgrade", priceForUpgrade)
                .Set("levelsCharacteristics", new UnitsCharacteristics().Set("hp", hp).Set("minDamage", minDamage).Set("maxDamage", maxDamage));
        }

        static void BuildMenu()
        {
            AppodealAdsController ads = Make("Ads").AddComponent<AppodealAdsController>();
            Make("Localization").AddComponent<LocalizeManager>();
            Make("DebugSO").AddComponent<DebugSO>().Units = playerUnits;

            Transform canvas = Make("Canvas").transform;
            Transform profile = Make("Profile", canvas).transform;
            // Only the main window starts visible; WindowManager switches panels by the names
            // "Main", "Upgrade" and "Levels" given in Window below.
            GameObject main = Make("MainWindow", canvas), upgrade = Make("UpgradeWindow", canvas), levels = Make("LevelsWindow", canvas);
            upgrade.SetActive(false);
            levels.SetActive(false);

            // The menu gets the player's unit asset, the same one passed to PlayerBase in
            // BuildBattle, so upgrades bought here apply to the player's units in battle and never
            // to the enemy's.
            MainMenuInfo menu = Make("MainMenuInfo").AddComponent<MainMenuInfo>()
                .Set("unitData", playerUnits)
                .Set("playerInfo", new PlayerData { PlayerName = "Player", Level = 1, NextLevelExp = 100, Money = 1000 })
                .Set("playerIcon", Make("PlayerIcon", profile).AddComponent<RawImage>())
                .Set("playerName", Label("PlayerName", profile))
                .Set("level", Label("Level", profile))
                .Set("money", Label("Gold", profile))
                .Set("expProgress", Make("Experience", profile).AddComponent<Slider>())
                .Set("unitUpgradeButton", unitButton)
                .Set("selectedUnitImage", Make("SelectedUnit", upgrade.transform).AddComponent<Image>())
                .Set("unitLayoutGroup", Make("Units", upgrade.transform).transform)
                .Set("unitCharacteristicsText", Label("Characteristics", upgrade.transform))
                .Set("upgradePriceText", Label("UpgradePrice", upgrade.transform));

            WindowManager windows = Make("WindowManager").AddComponent<WindowManager>();
            windows.Set("windows", new[] { Window("Main", main), Window("Upgrade", upgrade), Window("Levels", levels) });

            MakeButton("Upgrades", main.transform, () => windows.OpenWindowAndCloseAll("Upgrade"));
            MakeButton("Play", main.transform, () => windows.OpenWindowAndCloseAll("Levels"));
            MakeButton("Achievements", main.transform, menu.ShowAchievements);
            MakeButton("Leaderboards", main.transform, menu.ShowLeaderBoards);
            MakeButton("Group", main.transform, menu.OpenVKGroup);
            // The returned Button lets the reward component be added to the same object.
            MakeButton("Reward", main.transform, ads.ShowReward).gameObject.AddComponent<AppodealRewardButton>();
            Text language = Label("LanguageLabel", main.transform);
            language.gameObject.AddComponent<languageTest>().LocTex = language;
            language.GetComponent<languageTest>().LocKey = "Language";

            MakeButton("Upgrade", upgrade.transform, menu.UpgradeUnit);
            MakeButton("Back", upgrade.transform, () => windows.OpenWindowAndCloseAll("Main"));
            MakeButton("Back", levels.transform, () => windows.OpenWindowAndCloseAll("Main"));

            // Each location gets its own RectTransform parent under the levels window, where
            // LevelManager.Start places that location's buttons; avalaible 1 unlocks only the
            // first level until PlayerPrefs holds a higher value under the location name.
            LevelReference[] locations = new LevelReference[Locations.Length];
            for (int i = 0; i < Locations.Length; i++)
            {
                GameObject parent = new GameObject(Locations[i] + "Levels", typeof(RectTransform));
                parent.transform.SetParent(levels.transform);
                locations[i] = new LevelReference().Set("levelName", Locations[i]).Set("avalaible", 1)
                    .Set("levelSelectParent", parent.transform).Set("settings", Levels(i));
            }
            Make("LevelManager").AddComponent<LevelManager>().Set("levels", locations).Set("levelButton", levelButton);
        }

        /// <summary>
        /// Three levels per location; index j gives number j + 1 and difficulty EASY, MEDIUM or
        /// HARD by enum order, so j = 2 gives constructor arguments 110 and 200, start money 200,
        /// distance 50, all tinted with the location's theme colour.
        /// </summary>
        static LevelSettings[] Levels(int location)
        {
            LevelSettings[] settings = new LevelSettings[3];
            for (int j = 0; j < settings.Length; j++)
            {
                settings[j] = new LevelSettings(50 + 30 * j, 100 + 50 * j).Set("levelNumber", j + 1)
                    .Set("levelDifficult", (Difficult)j).Set("levelTheme", Themes[location])
                    .Set("levelStartMoney", 100 + 50 * j).Set("levelDistance", 30f + 10 * j);
            }
            return settings;
        }

        /// <summary>
        /// The open and close events only toggle the panel's active state, so a window needs no
        /// script of its own.
        /// </summary>
        static WindowManager.WindowType Window(string name, GameObject panel)
        {
            UnityEvent open = new UnityEvent(), close = new UnityEvent();
            open.AddListener(() => panel.SetActive(true));
            close.AddListener(() => panel.SetActive(false));
            return new WindowManager.WindowType().Set("windowName", name).Set("onWindowOpen", open).Set("onWindowClose", close);
        }

        /// <summary>
        /// The GameManager is created first so its players array can hold both bases; only the
        /// enemy base gets the AI components, and the level's settings come from
        /// LevelManager.CurrentLevel, read in GameManager.Awake.
        /// </summary>
        static void BuildBattle(int location)
        {
            GameManager game = Make("GameManager").AddComponent<GameManager>();
            // Exactly one base per side must carry each isPlayer value, since
            // GameManager.FindPlayer returns the first match.
            PlayerManager player = Base("PlayerBase", true, playerUnits), enemy = Base("EnemyBase", false, enemyUnits);
            game.Set("players", new[] { player, enemy });
            enemy.gameObject.AddComponent<AIController>();
            enemy.gameObject.AddComponent<CreateUnitsAI>().Set("maxUnitCount", 4);
            enemy.gameObject.AddComponent<UpgradeGateAI>();
            enemy.gameObject.AddComponent<UpgradeMineAI>();
            enemy.gameObject.AddComponent<AIInfo>();

            GameObject camera = Make("Main Camera");
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraMovement>();

            // Mountains (distanceX 0.5) sit at z 5, behind the hills (0.25) at z 4, as seen from
            // the camera at z -10.
            Layer("Mountains", 0.5f, new Vector3(10, 2, 5));
            Layer("Hills", 0.25f, new Vector3(10, -1, 4));

            Make("PoolManager").AddComponent<PoolManager>();
            // Spawn points sit at both ends of the field; the right one is turned 180 degrees
            // about Y, mirroring whatever spawns there.
            Transform left = Make("LeftSpawn").transform, right = Make("RightSpawn").transform;
            left.position = new Vector3(-20, 4, 0);
            right.position = new Vector3(62, 5, 0);
            right.rotation = Quaternion.Euler(0, 180, 0);
            Make("BirdSpawner").AddComponent<BirdSpawner>().Set("bird", bird).Set("spawnPoints", new[] { left, right });

            Transform canvas = Make("Canvas").transform;
            // The label shows only the player's gold, read through GameManager.FindPlayer(true).
            Make("UIManager").AddComponent<UIManager>().Set("money", Label("Gold", canvas));
            // The indexes select entries of the player's UnitsDataBase: 0 the archer, 1 the
            // crossbowman.
            MakeButton("BuyArcher", canvas, () => player.T_CreateUnit(0));
            MakeButton("BuyCrossbowman", canvas, () => player.T_CreateUnit(1));
            MakeButton("UpgradeGate", canvas, player.UpgradeGate);
            MakeButton("UpgradeMine", canvas, player.UpgradeMine);
            AppodealAdsController ads = Make("Ads").AddComponent<AppodealAdsController>();
            MakeButton("Reward", canvas, ads.ShowReward).gameObject.AddComponent<AppodealRewardButton>();
        }

        /// <summary>
        /// Gate sprites start empty and PlayerManager.SetGate fills them on Start. Gates cost 0,
        /// 150 and 300 with health 100, 200 and 300, and mines cost 0, 100 and 250 for 5, 10 and 20
        /// gold a second; the first cost of each is never charged, because levels start at 1 and an
        /// upgrade reads the next entry.
        /// </summary>
        static PlayerManager Base(string name, bool isPlayer, UnitsDataBase units)
        {
            GameObject gate = Make(name);
            return gate.AddComponent<PlayerManager>().Set("isPlayer", isPlayer).Set("units", units)
                .Set("gateBG", Picture(name + "GateBG", gate.transform, null))
                .Set("gateFG", Picture(name + "GateFG", gate.transform, null))
                .Set("lvlGate", new[] { Gate(0, 100, 1), Gate(150, 200, 2), Gate(300, 300, 3) })
                .Set("lvlMine", new[] { Mine(0, 5), Mine(100, 10), Mine(250, 20) });
        }

        static GateLvlUpdate Gate(int moneyToUpgrade, int maxHealth, int level)
        {
            return new GateLvlUpdate().Set("bg", Art("GateBG" + level)).Set("fg", Art("GateFG" + level))
                .Set("moneyToUpgrade", moneyToUpgrade).Set("maxHealth", maxHealth);
        }

        static MineLvlUpgrade Mine(int moneyToUpgrade, int moneyToIncome)
        {
            return new MineLvlUpgrade().Set("moneyToUpgrade", moneyToUpgrade).Set("moneyToIncome", moneyToIncome);
        }

        static void Layer(string name, float distanceX, Vector3 position)
        {
            GameObject layer = Make(name);
            layer.AddComponent<Parallax>().distanceX = distanceX;
            layer.AddComponent<ColorSprites>();
            Picture(name + "Sprite", layer.transform, name);
            layer.transform.position = position;
        }

        static Sprite Art(string name)
        {
            return new Sprite { name = name };
        }

        /// <summary>
        /// A parent is set only when one is given; otherwise the object stays at the scene root.
        /// </summary>
        static GameObject Make(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent)
                go.transform.SetParent(parent);
            return go;
        }

        /// <summary>
        /// Prefabs are inactive so they don't run in a scene, and are kept across scene loads
        /// because later scene builders still reach them through the static fields.
        /// </summary>
        static GameObject Prefab(string name)
        {
            GameObject go = Make(name);
            go.SetActive(false);
            Object.DontDestroyOnLoad(go);
            return go;
        }

        static SpriteRenderer Picture(string name, Transform parent, string sprite)
        {
            SpriteRenderer renderer = Make(name, parent).AddComponent<SpriteRenderer>();
            // A null sprite name leaves the renderer empty, as the gate renderers are, to be
            // filled later.
            if (sprite != null)
                renderer.sprite = Art(sprite);
            return renderer;
        }

        static Text Label(string name, Transform parent)
        {
            return Make(name, parent).AddComponent<Text>();
        }

        /// <summary>
        /// The Button is returned so callers can add components to the same object.
        /// </summary>
        static Button MakeButton(string name, Transform parent, UnityAction onClick)
        {
            Button button = Make(name, parent).AddComponent<Button>();
            button.onClick.AddListener(onClick);
            return button;
        }
    }
}
