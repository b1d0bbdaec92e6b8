/*
 * Builds each scene in code and registers a builder under its name. Each builder creates
 * GameObjects through small helpers (Node, Label, Picture, Button), adds the scene's scripts, and
 * fills their public fields with the objects those scripts read. It also binds each button's
 * onClick to a script method, often passing a scene name. Game builds the board scene on one
 * GameController object and returns its UIControl, which Tutorial uses to bind the two buttons it
 * adds. Tiles and other objects the scripts spawn are passed through Engine.MakePrefab. Program's
 * commands reach objects by the names given here, such as "Grid" and "SelectView".
 */
using System;
using Assets.Script;
using Assets.Script.AI;
using Assets.Script.API;
using Assets.Script.API.Share;
using Assets.Script.AudioController;
using Assets.Script.BringItON;
using Assets.Script.EnimeCut;
using Assets.Script.Footer;
using Assets.Script.gameOver;
using Assets.Script.mainmenu;
using Assets.Script.Objects;
using Assets.Script.PowerControl;
using Assets.Script.SaveStae;
using Assets.Script.TalentView;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The scenes, built in code with every object and field their scripts read, as the scene
    /// files would hold them; each button is bound to the method its scene calls.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The two arrays are parallel and follow PowerController's index order: power i costs
        /// PowerCosts[i] coins, so Berserk, at index 3, costs 25. Both hold eight entries, the
        /// count that Game's loop and its uses array assume.
        /// </summary>
        static readonly string[] PowerNames = { "Shadows", "Poison", "Bastard", "Berserk", "MidasFist", "Beast", "Escape", "GodRay" };
        static readonly int[] PowerCosts = { 10, 15, 20, 25, 30, 35, 40, 50 };

        /// <summary>
        /// These names are the ones Program accepts as its first argument and the ones the buttons
        /// below pass to sceneChange and its kin.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("Mainmenu", Mainmenu);
            // The lambda drops the UIControl that Game returns, so Game can be registered like the
            // other builders.
            Engine.RegisterScene("Game", () => Game());
            Engine.RegisterScene("Tutorial", Tutorial);
            Engine.RegisterScene("Guidence", Guidence);
            Engine.RegisterScene("HallOfFame", HallOfFame);
            Engine.RegisterScene("Benchmark03", Benchmark03);
        }

        /// <summary>
        /// The position is set after parenting, and transform.position is in world space, so x and
        /// y are scene coordinates rather than offsets from the parent. Both default to the origin.
        /// </summary>
        static GameObject Node(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent.transform);
            go.transform.position = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>
        /// The label sits on its own new child object, not on the parent itself.
        /// </summary>
        static T Text<T>(string name, GameObject parent, string text) where T : TMP_Text
        {
            T label = Node(name, parent).AddComponent<T>();
            label.text = text;
            return label;
        }

        static TextMeshProUGUI Label(string name, GameObject parent, string text) => Text<TextMeshProUGUI>(name, parent, text);

        static GameObject Picture(string name, GameObject parent = null)
        {
            GameObject go = Node(name, parent);
            go.AddComponent<Image>();
            return go;
        }

        /// <summary>
        /// With a null onClick the button has no listener and does nothing when pressed.
        /// </summary>
        static GameObject Button(string name, GameObject parent, UnityAction onClick)
        {
            GameObject go = Picture(name, parent);
            var button = go.AddComponent<Button>();
            if (onClick != null)
                button.onClick.AddListener(onClick);
            return go;
        }

        /// <summary>
        /// The AudioControl's audioSource field is pointed at an AudioSource on the same object.
        /// </summary>
        static AudioControl Audio(GameObject go)
        {
            var audio = go.AddComponent<AudioControl>();
            audio.audioSource = go.AddComponent<AudioSource>();
            return audio;
        }

        /// <summary>
        /// Every builder starts with a camera named "Main Camera".
        /// </summary>
        static void Camera()
        {
            GameObject camera = Node("Main Camera");
            camera.AddComponent<Camera>();
        }

        static void Mainmenu()
        {
            Camera();
            GameObject menuObject = Node("Mainmenu");
            Audio(menuObject);
            var menu = menuObject.AddComponent<Mainmenu>();
            menuObject.AddComponent<PushNotificationManager>();
            menu.header = Picture("Header");
            // Continue and NewBorn both lead to "Game", but through different Mainmenu methods:
            // sceneChange for Continue and newBornButtonClicked for NewBorn.
            menu.bookmarks = Button("Continue", null, () => menu.sceneChange("Game"));
            menu.newBorn = Button("NewBorn", null, () => menu.newBornButtonClicked("Game"));
            menu.guidence = Button("Guide", null, () => menu.buttonClick("Guidence"));
            menu.hallOfFlame = Button("HallOfFame", null, () => menu.buttonClick("HallOfFame"));
            // Quit has its own handler, and the QuitDialog built below binds its Yes and No
            // buttons to quitGame and notQuitGame.
            Button("Quit", null, menu.quitButtonPresed);
            menu.rainCollider = Node("Rain");
            menu.huntWithoutLightning = Node("Hunt");
            menu.huntWithLightning = Node("HuntLit");
            menu.backGroundWithoutLightning = Node("Background");
            menu.backgroundWithLigtning = Node("BackgroundLit");
            menu.lightning = Node("Lightning");
            menu.particalSystem = Node("Particles");
            menu.loading = Node("Loading");
            menu.loadHuntImage = Picture("LoadImage", menu.loading);
            // The three loading-animation points lie at x = -800, 0 and 800 on one line.
            menu.startHuntPos = Node("LoadStart", null, -800);
            menu.middleHuntPos = Node("LoadMiddle");
            menu.endHuntpos = Node("LoadEnd", null, 800);
            menu.huntHeader = Picture("HuntHeader", menu.loading);
            menu.loadingText = Label("LoadingText", menu.loading, "Loading...").gameObject;
            menu.coin = Picture("LoadCoin", menu.loading);
            menu.backSound = Node("Music");
            // The menu music's AudioSource is set to loop.
            menu.backSound.AddComponent<AudioSource>().loop = true;
            menu.quitView = Node("QuitDialog");
            Label("QuitQuestion", menu.quitView, "Leave the hunt?");
            Button("QuitYes", menu.quitView, menu.quitGame);
            Button("QuitNo", menu.quitView, menu.notQuitGame);
        }

        static void Benchmark03()
        {
            Camera();
            Node("Benchmark").AddComponent<TMPro.Examples.Benchmark03>();
        }

        static void Guidence()
        {
            Camera();
            var guide = Node("Guidence").AddComponent<Assets.Script.Guidence.Guidence>();
            guide.loading = Node("Loading");
            Button("MainMenu", null, () => guide.sceneChange("Mainmenu"));
            Button("Tutorial", null, () => guide.buttonPressed("Tutorial"));
        }

        static void HallOfFame()
        {
            Camera();
            GameObject hall = Node("HallOfFame");
            var board = hall.AddComponent<LeaderBoardHandler>();
            // The leaderboard, the API caller and the FB login scripts share one object.
            hall.AddComponent<APICaller>();
            var login = hall.AddComponent<FBLogin>();
            board.isLeaderBoard = true;
            board.nameObjectParent = Node("Names");
            board.scoreObjectParent = Node("Scores");
            // Builds ten rows, Name1 to Name10 and Score1 to Score10, with empty text under their
            // two parents.
            for (int i = 1; i <= 10; i++)
            {
                Label("Name" + i, board.nameObjectParent, string.Empty);
                Label("Score" + i, board.scoreObjectParent, string.Empty);
            }
            board.score = Label("MyScore", null, string.Empty);
            board.rank = Label("MyRank", null, string.Empty);
            board.loadingScreen = Node("Loading");
            // imageProf gets the Image component, not the object that holds it.
            login.imageProf = Picture("ProfilePicture").GetComponent<Image>();
            Button("Back", null, () => login.cancelButtonClicked("Mainmenu"));
        }

        static void Tutorial()
        {
            // Tutorial is the full board scene plus two buttons bound to its UIControl and to a
            // BringItOnView.
            UIControl ui = Game();
            Button("TutorialMainMenu", null, () => ui.tutorailMainMenuButtonClicked("Mainmenu"));
            // Setting the variable to null first lets the lambda capture it. The lambda reads it
            // only when clicked, after the assignment on the next line has finished.
            BringItOnView bringItOn = null;
            bringItOn = Button("BringItOn", null, () => bringItOn.buttonClicked("Game")).AddComponent<BringItOnView>();
        }

        /// <summary>
        /// Every tile gets a 30x30 scale, a SpriteRenderer, a BoxCollider2D, its MainObject subtype
        /// and a click AudioSource. The finished object is handed to Engine.MakePrefab, and
        /// MakePrefab's result is what is returned.
        /// </summary>
        static GameObject Tile<T>(string kind) where T : MainObject
        {
            GameObject tile = Node(kind);
            tile.transform.localScale = new Vector3(30, 30, 1);
            tile.AddComponent<SpriteRenderer>();
            tile.AddComponent<BoxCollider2D>();
            var script = tile.AddComponent<T>();
            // Set in the prefab, as the scene files hold it: chain and path checks read the kind
            // before the new tile's Start has run.
            script.name = kind;
            script.clickAudio = tile.AddComponent<AudioSource>();
            // Only the enemy tile gets a "Value" TextMesh child and a "Mark" child, and Mark
            // starts inactive.
            if (typeof(T) == typeof(Enime))
            {
                Node("Value", tile).AddComponent<TextMesh>();
                Node("Mark", tile).SetActive(false);
            }
            return Engine.MakePrefab(tile);
        }

        static GameObject Prefab(string name)
        {
            return Engine.MakePrefab(Node(name));
        }

        /// <summary>
        /// Creates count pictures numbered from 1 under one parent: ("HealthBar", 24, "HealthCell")
        /// gives HealthCell1 to HealthCell24.
        /// </summary>
        static GameObject Cells(string name, GameObject parent, int count, string cell)
        {
            GameObject bar = Node(name, parent);
            for (int i = 1; i <= count; i++)
                Picture(cell + i, bar);
            return bar;
        }

        /// <summary>The board scene; Tutorial adds its two buttons to it.</summary>
        static UIControl Game()
        {
            // Apart from the shared prefabs, every script in the scene sits on GameController, so
            // they can reach one another on one object.
            Camera();
            GameObject main = Node("GameController");
            // ObjectController starts first: a continued game's level and bar are restored before
            // the others read them.
            var board = main.AddComponent<ObjectController>();
            AudioControl audio = Audio(main);
            main.AddComponent<LevelController>();
            var bars = main.AddComponent<BarController>();
            var bullets = main.AddComponent<BulletContontroller>();
            var coins = main.AddComponent<CoinCounter>();
            var ui = main.AddComponent<UIControl>();
            var gameOver = main.AddComponent<GameOver>();
            var save = main.AddComponent<SaveState>();
            var powerUI = main.AddComponent<PowerUIController>();
            var powers = main.AddComponent<PowerController>();
            var talent = main.AddComponent<TalentController>();
            var movement = main.AddComponent<ObjectMovementHandller>();
            var gun = main.AddComponent<GunController>();
            main.AddComponent<EnemyProb>();
            var pathFinder = main.AddComponent<Assets.Script.PathFinder.PathFinder>();
            var share = main.AddComponent<ShareHandler>();

            // prefabs
            board.coin = Tile<Coin>("coin");
            board.sword = Tile<Sword>("sword");
            board.sheild = Tile<Sheild>("sheild");
            board.gun = Tile<Gun>("gun");
            board.health = Tile<Health>("health");
            board.bullet = Tile<Bullet>("bullet");
            board.enime = Tile<Enime>("enime");
            board.box = Prefab("Box");
            movement.bulletHoles = Prefab("BulletHoles");
            movement.enimeBlood = Prefab("Blood");
            talent.selecter = Prefab("Hint");
            powers.starParticalSystem = Prefab("Star");

            // board
            board.column = 5;
            board.row = 5;
            // Program's drag searches for this "Grid" by name and treats its direct children as
            // tiles, so renaming it breaks cell-number targets.
            board.parent = Node("Grid");
            board.boxGrid = Node("Boxes");
            board.randomEnime = Node("RandomEnemy");
            // Program's drag treats an active SelectView as covering the board.
            board.selectView = Node("SelectView");
            board.loading = Node("Loading");
            board.loadImage = Picture("LoadImage", board.loading);
            board.startMoveObject = Node("LoadStart", null, -800);
            board.middleMoveObject = Node("LoadMiddle");
            board.endPostion = Node("LoadEnd", null, 800);
            // The path finder, gun, save state and, further down, the power controller all share
            // this one grid object.
            pathFinder.parent = board.parent;
            gun.objectParent = board.parent;
            save.parentGrid = board.parent;
            // Hints have their own grid, separate from the board's.
            talent.parentGrid = Node("HintGrid");
            var line = Node("Line");
            line.AddComponent<LineRenderer>();
            line.AddComponent<LineController>();
            var selection = Node("Selection").AddComponent<SelectionHandler>();
            selection.selection = Prefab("Marker");
            selection.parent = Node("Markers");
            GameObject cut = Node("EnimeCut");
            // The collider is a trigger, so it reports overlaps without blocking anything.
            cut.AddComponent<BoxCollider2D>().isTrigger = true;
            cut.AddComponent<LineRenderer>();
            cut.AddComponent<EnimeCut>();

            // heads-up display
            GameObject hud = Node("Hud");
            ui.score = Node("Score", hud).AddComponent<Text>();
            ui.score.text = "0";
            // The chained assignment gives the coin counter, the movement handler and the power
            // controller the same CoinBox, placed at (200, 400).
            coins.coinBox = movement.coinBox = powers.coinBox = Node("CoinBox", hud, 200, 400);
            coins.coinText = Label("Coins", coins.coinBox, "0");
            ui.healthText = Label("Health", hud, "100");
            ui.sheilBarText = Label("ShieldMax", hud, "4");
            ui.enimeText = Label("EnemyValue", hud, "2");
            bars.levelValue = Label("Level", hud, "1");
            // The health and shield bars each get 24 cells.
            bars.healthParent = Cells("HealthBar", hud, 24, "HealthCell");
            bars.sheildParent = Cells("ShieldBar", hud, 24, "ShieldCell");
            movement.healthBox = Node("HealthBox", hud, -200, 400);
            movement.sheildBox = Node("ShieldBox", hud, 0, 400);
            bullets.bulletText = Label("Bullets", hud, "+0");
            bullets.bulletbox = Node("BulletBox", hud, 0, -400);
            // Six icons, Bullet1 to Bullet6, are created under BulletBox and then handed out one
            // by one to the fields bullet1 to bullet6.
            GameObject[] icons = new GameObject[6];
            for (int i = 0; i < 6; i++)
                icons[i] = Picture("Bullet" + (i + 1), bullets.bulletbox);
            bullets.bullet1 = icons[0];
            bullets.bullet2 = icons[1];
            bullets.bullet3 = icons[2];
            bullets.bullet4 = icons[3];
            bullets.bullet5 = icons[4];
            bullets.bullet6 = icons[5];
            bullets.bulletLastPostion = Node("BulletTarget", null, 0, -200);
            powerUI.selectivePower = Node("PowerBar", hud);
            // GameOver's UICanvas is the HUD.
            gameOver.UICanvas = hud;

            // power descriptions
            powers.powerdiscription = Node("PowerDescription");
            // Creates one label per power, named like "ShadowsInfo", whose text is the power's
            // name, plus a NoEnemyInfo label.
            foreach (string power in PowerNames)
                Label(power + "Info", powers.powerdiscription, power);
            Label("NoEnemyInfo", powers.powerdiscription, "No enemy to hunt");
            // Descriptions move between y = -900, hidden, and y = -300, shown.
            powers.powerDislastPos = Node("DescriptionHidden", null, 0, -900);
            powers.powerDisFirstPos = Node("DescriptionShown", null, 0, -300);
            powers.powerPartical = Node("PowerParticle");
            powers.starParent = Node("Stars");
            powers.glowParticalSystem = Node("Glow");
            powers.grid = board.parent;
            // The power controller spawns from the same tile prefabs as the board.
            powers.coin = board.coin;
            powers.gun = board.gun;
            powers.bullet = board.bullet;
            powers.sword = board.sword;
            powers.sheild = board.sheild;
            powers.health = board.health;

            // power window
            powerUI.powerUIWindow = Node("PowerWindow");
            powerUI.scroll = powerUI.powerUIWindow.AddComponent<ScrollRect>();
            powerUI.powerSelectingWindow = Node("PowerCards", powerUI.powerUIWindow);
            // The in-game power buttons, in the order of PowerController's indexes.
            Action<GameObject>[] uses =
            {
                powers.shadowButtonClick, powers.poisonClicked, powers.bastardButtonClicked, powers.berserkButtonClicked,
                powers.midasFistClicked, powers.beastButtonClicked, powers.escapeButtonClicked, powers.godRayCicked,
            };
            // For each of the eight powers, the loop builds a card in the purchase window and an
            // in-game icon under PowerBar.
            GameObject[] cards = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                GameObject card = cards[i] = Node(PowerNames[i] + "Card", powerUI.powerSelectingWindow);
                var details = card.AddComponent<PowerDetails>();
                details.index = i;
                details.coinCost = PowerCosts[i];
                // card is declared inside the loop, so each Buy lambda holds its own card.
                Button("Buy" + PowerNames[i], card, () => powerUI.activePower(card));
                Picture("Icon", card);
                Label("Cost", card, PowerCosts[i] + string.Empty);
                Picture("Lock", card);

                // The power method is copied into a per-iteration local, so each icon's lambda
                // calls its own power. The loop counter i is never captured.
                Action<GameObject> use = uses[i];
                GameObject icon = null;
                // The icon passes its own object to the power method; as with bringItOn, icon is
                // assigned before any click can read it.
                icon = Button(PowerNames[i], powerUI.selectivePower, () => use(icon));
                icon.AddComponent<BoxCollider2D>();
                // Each icon's TimeCounter gets the power's index and the shared description
                // objects and positions.
                var counter = icon.AddComponent<TimeCounter>();
                counter.index = i;
                counter.powerdiscription = powers.powerdiscription;
                counter.powerDislastPos = powers.powerDislastPos;
                counter.powerDisFirstPos = powers.powerDisFirstPos;
            }
            // The fields take the cards in PowerNames order.
            powerUI.shadows = cards[0];
            powerUI.poison = cards[1];
            powerUI.bastard = cards[2];
            powerUI.benserk = cards[3];
            powerUI.midsFist = cards[4];
            powerUI.beast = cards[5];
            powerUI.escape = cards[6];
            powerUI.godasRay = cards[7];
            Button("Cancel", powerUI.powerUIWindow, powerUI.cancelClicked);
            powerUI.arrowUp = Picture("ArrowUp", powerUI.powerUIWindow);
            powerUI.arrowDown = Picture("ArrowDown", powerUI.powerUIWindow);
            powerUI.coinPurchase = Node("CoinDialog", powerUI.powerUIWindow);
            Label("CoinQuestion", powerUI.coinPurchase, "Not enough coins");
            Button("CoinCancel", powerUI.coinPurchase, powerUI.coinPurchaseCancel);

            // level banner, attack and shield
            bars.level = Node("LevelBanner");
            bars.levelText = Label("LevelText", bars.level, string.Empty);
            bars.levelBackImage = Picture("LevelBack");
            // The level banner uses points at y = 100 and y = 400.
            bars.levelMiddlePostion = Node("LevelMiddle", null, 0, 100);
            bars.levelLastPostion = Node("LevelEnd", null, 0, 400);
            ui.enimeAttackPanel = Node("AttackPanel");
            Picture("Claw", ui.enimeAttackPanel);
            Picture("Blood", ui.enimeAttackPanel);
            Picture("Attack", ui.enimeAttackPanel);
            ui.sheild = Node("ShieldBreak");
            ui.sheildPart1 = Picture("ShieldPart1", ui.sheild);
            ui.sheildPart2 = Picture("ShieldPart2", ui.sheild);
            ui.sheildPart3 = Picture("ShieldPart3", ui.sheild);
            ui.allSheild = Picture("AllShield");
            ui.sheildLastPostion = Node("ShieldTarget", null, 0, 300);
            // The talent view holds labels only for Talent4 to Talent7.
            talent.talentView = Node("Talent");
            Label("Talent4", talent.talentView, "Good hunt");
            Label("Talent5", talent.talentView, "Great hunt");
            Label("Talent6", talent.talentView, "Savage");
            Label("Talent7", talent.talentView, "Legendary");

            // game over
            ui.gameOverCanvas = Node("GameOverPanel");
            gameOver.score = Label("FinalScore", ui.gameOverCanvas, "0");
            gameOver.bounty = Label("Bounty", ui.gameOverCanvas, "0");
            // Again reopens "Game", GiveUp goes to "Mainmenu", and Spread shares a screenshot.
            gameOver.rebirthButton = Button("Again", ui.gameOverCanvas, () => gameOver.buttonPressed("Game"));
            gameOver.spreadButton = Button("Spread", ui.gameOverCanvas, share.ShareScreenshot);
            gameOver.giveUpButton = Button("GiveUp", ui.gameOverCanvas, () => gameOver.buttonPressed("Mainmenu"));

            // footer: settings and exit
            GameObject footerHost = ui.loading = Node("FooterHost");
            var footer = footerHost.AddComponent<FooterViewController>();
            Audio(footerHost);
            // The footer is shared with UIControl. It is closed at y = -1000 and opened at y =
            // -600, matching FooterClosed and FooterOpened.
            footer.footer = ui.footer = Node("Footer", footerHost, 0, -1000);
            Picture("Curtain", footer.footer);
            // The lambda reads footer.settingView only when clicked, after it has been assigned.
            footer.settingView = Button("Settings", footer.footer, () => footer.settingButtonClicked(footer.settingView));
            Button("MainMenu", footer.footer, () => ui.mainMenuButtonClicked("Mainmenu"));
            Button("Exit", footer.footer, footer.exitButtonClick);
            footer.initialPostion = Node("FooterClosed", footerHost, 0, -1000);
            footer.endPostion = Node("FooterOpened", footerHost, 0, -600);
            // The open button and the backdrop both call footerOpen.
            footer.footerOpenButton = Button("FooterOpen", footerHost, footer.footerOpen);
            footer.backImage = Button("FooterClose", footerHost, footer.footerOpen);
            footer.canvas = hud;
            footer.setting = Node("SettingsPanel", footerHost);
            Label("SettingsTitle", footer.setting, "Settings");
            // The Sound and Vibrate buttons each hold an "On" and an "Off" label.
            GameObject sound = Button("Sound", footer.setting, footer.soundButtonClicked);
            Label("On", sound, "sound on");
            Label("Off", sound, "sound off");
            GameObject vibrate = Button("Vibrate", footer.setting, footer.VibrateButtonClicked);
            Label("On", vibrate, "vibrate on");
            Label("Off", vibrate, "vibrate off");
            // The settings panel shows at y = -400 and hides at y = -1200.
            footer.settingStartPos = Node("SettingsShown", footerHost, 0, -400);
            footer.settingEndPos = Node("SettingsHidden", footerHost, 0, -1200);
            footer.quitView = Node("ExitDialog", footerHost);
            Label("ExitQuestion", footer.quitView, "Leave the hunt?");
            Button("ExitYes", footer.quitView, footer.exitYesPressed);
            Button("ExitNo", footer.quitView, footer.exitNoPressed);
            footer.audioSource = Node("Music", footerHost);
            // The in-game music's AudioSource is set to loop.
            footer.audioSource.AddComponent<AudioSource>().loop = true;
            // The footer reuses the board's loading screen, image and path points instead of
            // building its own.
            footer.loading = board.loading;
            footer.loadImage = board.loadImage;
            footer.startMoveObject = board.startMoveObject;
            footer.middleMoveObject = board.middleMoveObject;
            footer.endMoveObject = board.endPostion;
            // Tutorial uses the returned UIControl to bind its main-menu button.
            return ui;
        }
    }
}
