/*
 * Builds in code every scene and prefab the scripts load by name, and registers each builder with
 * Engine so it runs when the scene loads or the prefab spawns. Builders create objects with Make
 * and Add and then fill the scripts' public fields, which is how references between objects are
 * wired here. The layer constants are shared by the ball's masks and the level boxes, so the
 * ground and water checks match what each level builds.
 */
using System.Collections.Generic;
using Holoville.HOTween.Path;
using Rooster;
using TMPro;
using UnityEngine;

/// <summary>
/// The engine's part: the scenes and prefabs the scripts load, with their inspector fields wired.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are also used as bit masks: 1 &lt;&lt; 10 is 1024 for ground, and 1 &lt;&lt; 4 is 16
    /// for water.
    /// </summary>
    public const int GroundLayer = 10;
    public const int WaterLayer = 4;

    public static void Register()
    {
        Engine.RegisterScene("MenuScene", Menu);
        Engine.RegisterScene("MapScene", Map);
        Engine.RegisterScene("MainGameScene", Game);
        Engine.RegisterPrefab("Bounce", Ball);
        Engine.RegisterPrefab("Coin", () => Add<tk2dSprite>("Coin").gameObject);
        for (int n = 1; n <= MapManager.MAX_LEVEL; n++)
        {
            // Each pass needs a fresh copy because the for loop has one variable for the whole
            // loop: capturing n would make every builder see MAX_LEVEL + 1.
            int level = n;
            Engine.RegisterPrefab("Level" + level, () => Level(level));
        }
    }

    /// <summary>
    /// The position is local to the parent, or world when there is none; inactive objects are for
    /// parts that the scripts switch on later, such as popups and blocks.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the new component, so callers reach its object through gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true) where T : Component
    {
        return Make(name, parent, x, y, active).AddComponent<T>();
    }

    static tk2dButton Button(string name)
    {
        tk2dButton button = Add<tk2dButton>(name);
        button.gameObject.AddComponent<tk2dSprite>();
        return button;
    }

    /// <summary>
    /// The menu builds it signed out, and the game scene signs it in.
    /// </summary>
    static void Gps(bool signIn)
    {
        GPSManager gps = Add<GPSManager>("GPSManager");
        gps.IsActive = true;
        gps.IsAuthenticate = signIn;
        gps.LeaderBoards = new List<string> { "leaderboard_time" };
    }

    static void Menu()
    {
        MenuManager menu = Add<MenuManager>("MenuManager");
        menu.btnPlay = Button("btnPlay");
        menu.btnMusic = Button("btnMusic");
        menu.btnSound = Button("btnSound");
        menu.btnRank = Button("btnRank");
        menu.block = Make("Block", active: false);
        Add<ServerConfig>("ServerConfig");
        Gps(false);
        PopupConfirm confirm = Add<PopupConfirm>("PopupConfirm");
        confirm.fade = Add<TweenAlpha>("Fade", active: false);
        confirm.popup = Add<TweenPosition>("Popup", active: false);
        // Message and GridButton are children of Popup, and ButtonYes and ButtonNo are children of
        // GridButton.
        confirm.txtMessage = Add<UILabel>("Message", confirm.popup.gameObject);
        confirm.GridButton = Add<UIGrid>("GridButton", confirm.popup.gameObject);
        confirm.ButtonYes = Make("ButtonYes", confirm.GridButton.gameObject);
        confirm.ButtonNo = Make("ButtonNo", confirm.GridButton.gameObject);
        Add<UIPopupList>("LanguageSelection").gameObject.AddComponent<LanguageSelection>();
        Add<UIButtonActivate>("ButtonActivate").target = Make("ActivateTarget", active: false);
    }

    static void Map()
    {
        MapManager map = Add<MapManager>("MapManager");
        map.gridMain = Add<UIGrid>("Grid");
        map.itemList = new List<MapItem>();
        // Makes one item per level under the grid, each with its own label and lock as children;
        // itemLevel then points at the first item.
        for (int i = 1; i <= MapManager.MAX_LEVEL; i++)
        {
            MapItem item = Add<MapItem>("MapItem" + i, map.gridMain.gameObject);
            item.gameObject.AddComponent<UISprite>().spriteName = "btn_level";
            item.txtLevel = Add<UILabel>("Label" + i, item.gameObject);
            item.lockSprite = Make("Lock" + i, item.gameObject);
            map.itemList.Add(item);
        }
        map.itemLevel = map.itemList[0].gameObject;
    }

    static void Game()
    {
        GameManager game = Add<GameManager>("GameManager");
        game.txtLife = Add<TextMeshPro>("TxtLife");
        game.coinGrid = Add<UIGrid>("CoinGrid");
        Add<LevelManager>("LevelManager");
        GameUIManager ui = Add<GameUIManager>("GameUIManager");
        ui.UIRoot = Make("UIRoot", active: false);
        ui.block = Make("Block", active: false);
        // The popups sit inactive under UIRoot, which is itself inactive.
        ui.popupWin = Add<PopupWin>("PopupWin", ui.UIRoot, active: false).gameObject;
        ui.popupLose = Add<PopupLose>("PopupLose", ui.UIRoot, active: false).gameObject;
        PopupSettings settings = Add<PopupSettings>("PopupSettings", ui.UIRoot, active: false);
        settings.tweenPos = settings.gameObject.AddComponent<TweenPosition>();
        settings.tweenAlpha = settings.gameObject.AddComponent<TweenAlpha>();
        ui.popupSettings = settings.gameObject;
        ui.buttonPause = Button("ButtonPause");
        GameObject bar = Make("TimerBar");
        bar.AddComponent<tk2dClippedSprite>();
        bar.AddComponent<MeshRenderer>();
        bar.AddComponent<TimerBar>();
        Add<APCamera>("APCamera");
        Gps(true);
        // The press command finds these buttons by these names.
        Add<ETCButton>("ButtonLeft");
        Add<ETCButton>("ButtonRight");
        Add<ETCButton>("ButtonJump");
    }

    /// <summary>
    /// Tagged Player on layer 8, with a collider of radius 0.5, so the ball is one unit across.
    /// </summary>
    static GameObject Ball()
    {
        Bounce bounce = Add<Bounce>("Bounce");
        bounce.gameObject.tag = "Player";
        bounce.gameObject.layer = 8;
        bounce.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f;
        bounce.gameObject.AddComponent<Rigidbody2D>();
        bounce.rotate = Add<Rotate>("Rotate", bounce.gameObject);
        bounce.rotate.speed = 5;
        bounce.groundMask = 1 << GroundLayer;
        bounce.waterMask = 1 << WaterLayer;
        return bounce.gameObject;
    }

    /// <summary>
    /// x and y place the collider's centre. For example, Ground at x 0 with width 20 spans -10 to
    /// 10, and at y -0.5 with height 1 its top is at 0.
    /// </summary>
    static GameObject Box(string name, GameObject parent, float x, float y, float width, float height, int layer = 0, bool trigger = false)
    {
        GameObject go = Make(name, parent, x, y);
        go.layer = layer;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Items are one-unit boxes centred at height 3, so each spans 2.5 to 3.5; the touch command
    /// uses trigger to pick which message it sends.
    /// </summary>
    static T Item<T>(string name, GameObject level, float x, bool trigger = false) where T : Component
    {
        return Box(name, level, x, 3, 1, 1, 0, trigger).AddComponent<T>();
    }

    static void Ring(string name, GameObject level, float x, CoinType coinType)
    {
        ItemCoin ring = Item<ItemCoin>(name, level, x, true);
        ring.gameObject.tag = "Coin";
        ring.gameObject.AddComponent<tk2dSprite>();
        ring.coinType = coinType;
        ring.childSprite = Add<tk2dSprite>(name + "Top", ring.gameObject);
    }

    /// <summary>
    /// Ground from x -10 to 40 with its top at 0 (JumpPop from 10 to 14), a wall at -5, water from 15 to 19;
    /// the items hang above it. Even levels start the ball big.
    /// </summary>
    static GameObject Level(int n)
    {
        GameObject level = Make("Level" + n);
        // At y 0.5, a ball of radius 0.5 starts resting on the ground's top; level 2 gives Big and
        // level 3 gives Small.
        Add<BounceBeginPoint>("BounceBeginPoint", level, 0, 0.5f).bounceBeginType = n % 2 == 0 ? BounceBeginType.Big : BounceBeginType.Small;
        Box("Ground", level, 0, -0.5f, 20, 1, GroundLayer);
        // JumpPop is centred at 12 with width 4 and fills 10 to 14. Ground2 is centred at 27 with
        // width 26 and fills 14 to 40, so the floor is unbroken.
        Box("JumpPop", level, 12, -0.5f, 4, 1, GroundLayer).tag = "JumpPop";
        Box("Ground2", level, 27, -0.5f, 26, 1, GroundLayer);
        // The wall spans x -5.5 to -4.5 and rises from 0 to 2.
        Box("Wall", level, -5, 1, 1, 2, GroundLayer);
        // The water spans x 15 to 19 and y 0 to 0.5, resting on Ground2's top.
        GameObject water = Box("Water", level, 17, 0.25f, 4, 0.5f, WaterLayer, true);
        water.tag = "Water";
        water.AddComponent<BuoyancyEffector2D>();
        Ring("Ring", level, 2, CoinType.Small);
        Ring("RingBig", level, 4, CoinType.Big);
        Item<ItemCheckPoint>("CheckPoint", level, 6, true).gameObject.AddComponent<tk2dSprite>();
        Item<ItemLife>("Life", level, 8, true);
        Item<ItemSpeed>("Speed", level, 10);
        Item<ItemJump>("Jump", level, 12);
        Item<ItemGravity>("Gravity", level, 14);
        Item<ItemPumper>("Pumper", level, 16);
        Item<ItemDeflater>("Deflater", level, 18);
        Item<TrapSpike>("Spike", level, 20);
        TrapDyThorn thorn = Item<TrapDyThorn>("Thorn", level, 22, true);
        thorn.timeStart = 1;
        thorn.speed = 2;
        // The thorn's path has one point, at (0, 2).
        thorn.gameObject.AddComponent<HOPath>().Points = new[] { new Vector3(0, 2) };
        Item<ItemDoor>("Door", level, 35).gameObject.AddComponent<tk2dSpriteAnimator>();
        // Point2 marks the level's far corner, at (30, 10).
        Make("Point2", level, 30, 10).tag = "Point2";
        return level;
    }
}
