/*
 * Builds the game's three levels in code. Register binds each level number and name to a build
 * method on Host, and Start loads level 0 and then level 1. BuildStart creates the shared prefabs
 * first and stores them in static fields that BuildGarage and SubMenu read later, so level 0 must
 * be built before the lobby. Each build method creates GameObjects through small helpers, adds the
 * game's components and fills their fields. Buttons are wired with EventDelegate callbacks,
 * UIButtonMessage targets or UIButtonActivate panels. Level 2 is the drift race scene with two
 * spawn slots and its race UI.
 */
using System;
using UnityEngine;

/// <summary>
/// The levels as Unity's scenes would hold them: objects made of the game's own classes, their
/// public fields set as the inspector would, and the prefabs of level 0.
/// </summary>
public static class Scenes {

    /// <summary>
    /// These are filled by BuildPrefabs while level 0 loads and stay null before then. carBase goes
    /// to MnAssets and the garage point, gridPrefab and containerButton go to the garage container,
    /// and subMenuButton goes to each garage sub-menu.
    /// </summary>
    public static GameObject carBase;
    public static GameObject gridPrefab;
    public static GameObject containerButton;
    public static GameObject subMenuButton;

    public static void Register() {
        Host.RegisterLevel(0, "Start", BuildStart);
        Host.RegisterLevel(1, "Lobby", BuildLobby);
        Host.RegisterLevel(2, "DriftScene", BuildDrift);
    }

    /// <summary>
    /// Level 0 with its prefabs, then the lobby, as the player would see it at start.
    /// </summary>
    public static void Start() {
        // Level 0 comes first because the lobby's garage reads the prefab fields it sets;
        // Host.Step follows each load before the next call.
        Application.LoadLevel(0);
        Host.Step();
        Application.LoadLevel(1);
        Host.Step();
    }

    #region Helpers
    /// <summary>
    /// Parenting happens before SetActive, so passing active as false leaves the object inactive
    /// under any parent; a null parent makes a root object.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true) {
        GameObject go = new GameObject(name);
        if (parent) {
            go.transform.parent = parent.transform;
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Text defaults to empty, and Commands.Show skips empty labels when it lists them.
    /// </summary>
    static UILabel Label(string name, GameObject parent, string text = "") {
        UILabel label = Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// With hides, the button also carries a UIButtonActivate aimed at that object with state
    /// false; the popup, invitation and rent-window buttons pass their own panel. A null onClick
    /// leaves the click list empty, for buttons wired by hides alone or by a handler added
    /// afterwards.
    /// </summary>
    static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick, GameObject hides = null) {
        GameObject go = Obj(name, parent);
        if (hides) {
            UIButtonActivate activate = go.AddComponent<UIButtonActivate>();
            activate.target = hides;
            activate.state = false;
        }
        UIButton button = go.AddComponent<UIButton>();
        if (onClick != null) {
            EventDelegate.Add(button.onClick, onClick);
        }
        return button;
    }

    /// <summary>
    /// A button that opens one panel and closes another.
    /// </summary>
    static void Switch(string name, GameObject parent, GameObject opens, GameObject closes) {
        // The closing panel is deactivated before the other is activated; each pair of Switch
        // calls, such as GarageButton and GarageBack, forms a round trip.
        Button(name, parent, () => {
            closes.SetActive(false);
            opens.SetActive(true);
        });
    }

    static void Listening(string name, GameObject parent, string eventType, string key) {
        MessengerLabel label = Label(name, parent).gameObject.AddComponent<MessengerLabel>();
        label.eventType = eventType;
        label.key = key;
    }

    /// <summary>
    /// Host.Prefab supplies the object and the requested component is added to it, so the returned
    /// component's gameObject is the prefab itself.
    /// </summary>
    static T Prefab<T>(string name) where T : Component {
        return Host.Prefab(name).AddComponent<T>();
    }

    /// <summary>
    /// A fresh Material is made on every call and set on the new Renderer before MaterialColor is
    /// added, so painted objects never share a material instance.
    /// </summary>
    static MaterialColor Paintable(GameObject go) {
        go.AddComponent<Renderer>().material = new Material();
        return go.AddComponent<MaterialColor>();
    }

    /// <summary>
    /// Gloss and reflection are at full and the specular colour is white; only the base colour
    /// differs between entries.
    /// </summary>
    static MetalColor Metal(float r, float g, float b) {
        MetalColor color = new MetalColor();
        color.color = new Color(r, g, b);
        color.specColor = Color.white;
        color.gloss = 1f;
        color.reflection = 1f;
        return color;
    }

    /// <summary>
    /// New instances are made on every call, so the player slots and each car builder never share a
    /// MetalColor object.
    /// </summary>
    static MetalColor[] DefaultColors() {
        return new MetalColor[] { Metal(0.8f, 0.1f, 0.1f), Metal(0.6f, 0.6f, 0.6f), Metal(0.9f, 0.8f, 0.1f), Metal(0.1f, 0.1f, 0.1f) };
    }
    #endregion

    #region Level 0
    static void BuildStart() {
        // Prefabs come first so MnAssets below can take carBase.
        BuildPrefabs();

        GameObject root = Obj("MnStability", null);
        root.AddComponent<MnStability>();
        Obj("MnApplication", root).AddComponent<MnApplication>();

        MnDebug debug = Obj("MnDebug", root).AddComponent<MnDebug>();
        // Debug mode is on only when DEBUG_MODE is exactly "1".
        debug.debugMode = Environment.GetEnvironmentVariable("DEBUG_MODE") == "1";
        debug.debugLabel = Label("DebugLabel", debug.gameObject);

        MnLoader loader = Obj("MnLoader", root).AddComponent<MnLoader>();
        loader.loadingSprite = Label("LoadingSprite", loader.gameObject, "LOADING...").gameObject;
        loader.loadingSprite.SetActive(false);
        // The invitation panel starts hidden; its AcceptInbox button accepts from the inbox and
        // hides the panel again through hides.
        loader.invitationSprite = Obj("InvitationSprite", loader.gameObject, false);
        Label("InvitationText", loader.invitationSprite, "INVITATION! click AcceptInbox");
        Button("AcceptInbox", loader.invitationSprite, () => MnGoogleMulti.ins.AcceptFromInbox(), loader.invitationSprite);

        MnPopup popup = Obj("MnPopup", root).AddComponent<MnPopup>();
        // The popup starts hidden; OK, Accept and Decline get no click handler here, only the
        // UIButtonActivate aimed at the popup.
        popup.popUpMenu = Obj("Popup", popup.gameObject, false);
        popup.infoLabel = Label("PopupText", popup.popUpMenu);
        popup.okButton = Button("OK", popup.popUpMenu, null, popup.popUpMenu);
        popup.acceptButton = Button("Accept", popup.popUpMenu, null, popup.popUpMenu);
        popup.declineButton = Button("Decline", popup.popUpMenu, null, popup.popUpMenu);

        Obj("MnSettings", root).AddComponent<MnSettings>();
        Obj("MnGame", root).AddComponent<MnGame>();

        MnPlayer player = Obj("MnPlayer", root).AddComponent<MnPlayer>();
        // slot6 and botSlot6 each get their own four-colour palette.
        player.slot6.colors = DefaultColors();
        player.botSlot6.colors = DefaultColors();

        MnAssets assets = Obj("MnAssets", root).AddComponent<MnAssets>();
        assets.carBase = carBase;
        assets.itemTable = BuildItemTable();
        // Each pair is ordered front then rear, the same order as the colliderNo that Body gives
        // front corners (0) and rear corners (1).
        assets.dragColliders = new GameObject[] { ColliderTemplate("DragFront", 1.2f), ColliderTemplate("DragRear", 1.5f) };
        assets.driftColliders = new GameObject[] { ColliderTemplate("DriftFront", 0.9f), ColliderTemplate("DriftRear", 0.6f) };

        // Last, so its sign-in and loads find every other manager awake.
        Obj("MnGoogleMulti", root).AddComponent<MnGoogleMulti>();
    }

    static GameObject ColliderTemplate(string name, float grip) {
        WheelCollider wheel = Prefab<WheelCollider>(name);
        // Both friction curves take the grip as stiffness, and WheelFriction's slip force is half
        // the grip: DriftRear's 0.6 gives 0.3.
        wheel.mass = 20;
        wheel.suspensionDistance = 0.2f;
        WheelFrictionCurve friction = new WheelFrictionCurve();
        friction.stiffness = grip;
        wheel.forwardFriction = friction;
        wheel.sidewaysFriction = friction;
        WheelFriction tyre = wheel.gameObject.AddComponent<WheelFriction>();
        tyre.gripForce = grip;
        tyre.slipForce = grip / 2;
        return wheel.gameObject;
    }

    static void BuildPrefabs() {
        gridPrefab = Prefab<UIGrid>("Grid").gameObject;

        AssetBaseButton item = Prefab<AssetBaseButton>("ItemButton");
        item.label = Label("ItemLabel", item.gameObject);
        // The LOCKED label is hidden, and the "*" tick label is held by a TickBox.
        item.lockSprite = Label("Lock", item.gameObject, "LOCKED").gameObject;
        item.lockSprite.SetActive(false);
        TickBox tick = item.gameObject.AddComponent<TickBox>();
        tick.tick = Label("Tick", item.gameObject, "*").gameObject;
        item.gameObject.AddComponent<UICenterOnClick>();
        // A click sends ClickOnType1 to the item button's own object; the sub-menu tab below sends
        // ClickOnType0 instead.
        UIButtonMessage message = item.gameObject.AddComponent<UIButtonMessage>();
        message.target = item.gameObject;
        message.functionName = "ClickOnType1";
        containerButton = item.gameObject;

        AssetBaseButton tab = Prefab<AssetBaseButton>("SubMenuButton");
        tab.label = Label("SubMenuLabel", tab.gameObject);
        message = tab.gameObject.AddComponent<UIButtonMessage>();
        message.target = tab.gameObject;
        message.functionName = "ClickOnType0";
        subMenuButton = tab.gameObject;

        carBase = BuildCarBase();
    }

    /// <summary>
    /// The car every player drives: physics root, engine, controls, and the builder that puts the
    /// chosen body, parts, sounds and colours on it.
    /// </summary>
    static GameObject BuildCarBase() {
        GameObject car = Host.Prefab("CarBase");
        // On the prefab the body starts kinematic, and the Engine and BotControl start disabled.
        Rigidbody body = car.AddComponent<Rigidbody>();
        body.mass = 1200;
        body.isKinematic = true;
        Engine engine = car.AddComponent<Engine>();
        engine.baseMaxSpeed = 50;
        engine.baseMaxTorque = 400;
        engine.enabled = false;
        car.AddComponent<AvatarController>();
        car.AddComponent<BotControl>().enabled = false;
        car.AddComponent<CarBase>();
        car.AddComponent<TransformSync>();

        CustomBuilder builder = Obj("Builder", car).AddComponent<CustomBuilder>();
        builder.engine = engine;
        // The builder gets a new ByteTable and its own default palette.
        builder.idTable = new ByteTable();
        builder.colors = DefaultColors();

        SoundBuilder sounds = Obj("Sounds", builder.gameObject).AddComponent<SoundBuilder>();
        // Index 0 is the engine source and index 1 is the horn source.
        sounds.soundSource = new AudioSource[] {
            Obj("EngineSound", sounds.gameObject).AddComponent<AudioSource>(),
            Obj("HornSound", sounds.gameObject).AddComponent<AudioSource>()
        };
        builder.soundBuilder = sounds;

        // The name tag is a sibling of its anchor under the builder, and the anchor holds it as
        // its pair; the player's name label sits inside the tag.
        FloatingElementWorld floating = Obj("NameAnchor", builder.gameObject).AddComponent<FloatingElementWorld>();
        floating.pair = Obj("NameTag", builder.gameObject);
        floating.pair.AddComponent<AvatarFloatings>().playerName = Label("PlayerName", floating.pair);
        builder.avatarFloatings = floating;
        return car;
    }

    /// <summary>
    /// A body with four wheels, a spoiler mount, its own colour builders and a crash shell.
    /// </summary>
    static GameObject Body(byte id, string name, byte tier, int price, byte[] bonus) {
        // A body with bonus stats becomes an AssetMecanic, which Describe casts to store the
        // stats; without bonus stats it stays a plain AssetBase.
        AssetBase asset = bonus == null ? Prefab<AssetBase>(name) : Prefab<AssetMecanic>(name);
        Describe(asset, (byte)AssetType.BodyType, (byte)BodyType.Car, id, name, tier, price, bonus);
        GameObject go = asset.gameObject;

        BodyBuilder bodyBuilder = go.AddComponent<BodyBuilder>();
        bodyBuilder.centerOfMass = Obj("CenterOfMass", go).transform;
        // The centre of mass sits 0.3 below the origin and 0.1 toward the front wheels, which are
        // at z 1.3.
        bodyBuilder.centerOfMass.localPosition = new Vector3(0, -0.3f, 0.1f);
        // NOS lights start hidden.
        bodyBuilder.nosLights = Obj("NOSLights", go, false);

        ColorBuilder paint = Obj("Paint", go).AddComponent<ColorBuilder>();
        paint.materials = new MaterialColor[] { Paintable(Obj("Shell", go)) };

        WheelsBuilder wheels = Obj("Wheels", go).AddComponent<WheelsBuilder>();
        wheels.wheelColorBuilder = Obj("WheelPaint", wheels.gameObject).AddComponent<ColorBuilder>();
        // The wheel and caliper builders each get four slots, left null here.
        wheels.wheelColorBuilder.materials = new MaterialColor[4];
        wheels.caliperColorBuilder = Obj("CaliperPaint", wheels.gameObject).AddComponent<ColorBuilder>();
        wheels.caliperColorBuilder.materials = new MaterialColor[4];
        string[] corners = { "FrontLeft", "FrontRight", "RearLeft", "RearRight" };
        for (int i = 0; i < corners.Length; i++) {
            GameObject corner = Obj(corners[i], wheels.gameObject);
            // Even indices are on the left (x -0.8) and the first two are at the front (z 1.3):
            // RearRight, index 3, sits at (0.8, 0, -1.3).
            corner.transform.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0, i < 2 ? 1.3f : -1.3f);
            corner.AddComponent<WheelCollider>();
            corner.AddComponent<WheelFriction>();
            // Front corners use collider set 0 and steer; rear corners use set 1 and do not steer.
            corner.AddComponent<WheelColliderSwap>().colliderNo = (byte)(i < 2 ? 0 : 1);
            Wheel wheel = corner.AddComponent<Wheel>();
            wheel.isSteer = i < 2;
            wheel.pivot = Obj("WheelPivot", corner).transform;
            wheel.caliperPivot = Obj("CaliperPivot", corner).transform;
        }

        PartBuilder spoiler = Obj("SpoilerMount", go).AddComponent<PartBuilder>();
        spoiler.pivot = spoiler.transform;
        spoiler.partColorBuilder = spoiler.gameObject.AddComponent<ColorBuilder>();
        // The mount's colour builder starts with no materials.
        spoiler.partColorBuilder.materials = new MaterialColor[0];

        bodyBuilder.wheelsBuilder = wheels;
        // Indices follow the body kind's lists in the item table: 1 wheels, 2 calipers, 3
        // spoilers. Only the spoiler has a PartBuilder, so partBuilders 0 to 2 are null.
        bodyBuilder.partBuilders = new PartBuilder[] { null, null, null, spoiler };
        bodyBuilder.colorBuilders = new ColorBuilder[] { paint, wheels.wheelColorBuilder, wheels.caliperColorBuilder, spoiler.partColorBuilder };

        // The BodyCollider is a separate child object with its own Rigidbody; Commands' bump
        // command sends its collision here.
        GameObject shell = Obj("BodyCollider", go);
        shell.AddComponent<Rigidbody>();
        shell.AddComponent<BodyCollider>();
        return go;
    }

    /// <summary>
    /// A wheel, caliper or spoiler model: a painted mesh, with a colour builder for spoilers.
    /// </summary>
    static GameObject Part(byte type1, byte id, string name, byte tier, int price, byte[] bonus) {
        AssetBase asset = bonus == null ? Prefab<AssetBase>(name) : Prefab<AssetMecanic>(name);
        // Parts share type0 BodyType with bodies and differ from them by type1.
        Describe(asset, (byte)AssetType.BodyType, type1, id, name, tier, price, bonus);
        MaterialColor material = Paintable(asset.gameObject);
        // Only spoilers get a ColorBuilder, which holds the part's own material.
        if (type1 == (byte)BodyType.Spoiler) {
            asset.gameObject.AddComponent<ColorBuilder>().materials = new MaterialColor[] { material };
        }
        return asset.gameObject;
    }

    static GameObject Sound(byte type1, byte id, string name, int price) {
        AssetSound sound = Prefab<AssetSound>(name);
        // Sounds always have tier 1 and no bonus stats; each clip is named after its sound.
        Describe(sound, (byte)AssetType.SoundType, type1, id, name, 1, price, null);
        sound.clip = new AudioClip();
        sound.clip.name = name;
        return sound.gameObject;
    }

    /// <summary>
    /// A non-null bonus requires an AssetMecanic, or the cast throws; Body and Part choose the type
    /// by the same null test.
    /// </summary>
    static void Describe(AssetBase asset, byte type0, byte type1, byte id, string name, byte tier, int price, byte[] bonus) {
        asset.type0 = type0;
        asset.type1 = type1;
        asset.assetID = id;
        asset.assetName = name;
        asset.tier = tier;
        asset.price = price;
        if (bonus != null) {
            ((AssetMecanic)asset).bonusStats = bonus;
        }
    }

    /// <summary>
    /// Id 0 of every kind is free, so a new player's car is complete.
    /// </summary>
    static ItemTable BuildItemTable() {
        // types[0] holds bodies, wheels, calipers and spoilers in that list order, and types[1]
        // holds engine and horn sounds. Every list's id 0 costs 0.
        byte wheel = (byte)BodyType.Wheel, caliper = (byte)BodyType.Caliper, spoiler = (byte)BodyType.Spoiler;
        ItemTable table = new ItemTable();
        table.types = new ItemTable.Type0[] { Kind(
            new GameObject[] { Body(0, "COUPE", 1, 0, null), Body(1, "MUSCLE", 1, 100, new byte[] { 10, 20 }), Body(2, "SUPER", 3, 500, new byte[] { 30, 30 }) },
            new GameObject[] { Part(wheel, 0, "STOCK", 1, 0, null), Part(wheel, 1, "SPORT", 1, 50, new byte[] { 5, 0 }) },
            new GameObject[] { Part(caliper, 0, "DRUM", 1, 0, null), Part(caliper, 1, "RACING", 1, 40, null) },
            new GameObject[] { Part(spoiler, 0, "NOWING", 1, 0, null), Part(spoiler, 1, "DUCKTAIL", 1, 60, new byte[] { 0, 5 }) }
        ), Kind(
            new GameObject[] { Sound((byte)SoundType.Engine, 0, "V6", 0), Sound((byte)SoundType.Engine, 1, "V8", 80) },
            new GameObject[] { Sound((byte)SoundType.Horn, 0, "BEEP", 0), Sound((byte)SoundType.Horn, 1, "TRUCK", 30) }
        ) };
        return table;
    }

    /// <summary>
    /// Each array becomes one ItemList in argument order, so list indices follow argument
    /// positions.
    /// </summary>
    static ItemTable.Type0 Kind(params GameObject[][] lists) {
        ItemTable.Type0 kind = new ItemTable.Type0();
        kind.lists = new ItemTable.ItemList[lists.Length];
        for (int i = 0; i < lists.Length; i++) {
            kind.lists[i] = new ItemTable.ItemList();
            kind.lists[i].items = lists[i];
        }
        return kind;
    }
    #endregion

    #region Level 1
    static void BuildLobby() {
        GameObject ui = Obj("LobbyUI", null);
        MnLobbyUI lobby = ui.AddComponent<MnLobbyUI>();

        // Credit labels listen on UpdateCredit with the CreditType name as key; the level and
        // experience labels use their own event names with an empty key.
        Listening("Money", ui, "UpdateCredit", CreditType.Money.ToString());
        Listening("Cristal", ui, "UpdateCredit", CreditType.Cristal.ToString());
        Listening("Level", ui, "lvl", string.Empty);
        Listening("Exp", ui, "exp", string.Empty);
        Listening("NextExp", ui, "nExp", string.Empty);

        // The main menu starts hidden, as do the Garage, Settings and Stats panels built below;
        // the menu buttons reach those panels through Switch.
        GameObject menu = Obj("MainMenu", ui, false);
        lobby.mainMenu = menu;
        // Only Login and Logout are kept on MnLobbyUI as objects; the other menu buttons are wired
        // only by callback.
        lobby.loginButton = Button("Login", menu, () => MnGoogleMulti.ins.Login()).gameObject;
        lobby.logoutButton = Button("Logout", menu, () => MnGoogleMulti.ins.Logout()).gameObject;
        Button("OfflineDrift", menu, () => lobby.OfflineDriftMode());
        Button("QuickGame", menu, () => MnGoogleMulti.ins.QuickGame());
        Button("Invite", menu, () => MnGoogleMulti.ins.InviteGame());
        Button("Inbox", menu, () => MnGoogleMulti.ins.AcceptFromInbox());
        Button("Leaderboards", menu, () => StLeaderBoards.ShowLeaderboard(LeaderBoard.All));
        Button("DriftKing", menu, () => StLeaderBoards.ShowLeaderboard(LeaderBoard.DriftKing));
        Button("Achievements", menu, () => StAchiements.ShowAchiements());
        Button("Quit", menu, () => lobby.QuitButton());

        BuildGarage(ui, menu);
        BuildSettings(ui, menu);
        BuildStats(ui, menu);
    }

    static void BuildGarage(GameObject ui, GameObject menu) {
        GameObject garage = Obj("Garage", ui, false);
        Switch("GarageButton", menu, garage, menu);
        Switch("GarageBack", garage, menu, garage);
        MnGarageUI garageUI = garage.AddComponent<MnGarageUI>();

        garageUI.garagePoint = Obj("GaragePoint", garage).AddComponent<GaragePoint>();
        garageUI.garagePoint.baseCarPrefab = carBase;

        // Only PartsMenu starts active; each tab button shows one menu and hides the other two.
        GameObject[] menus = {
            SubMenu("PartsMenu", garage, AssetType.BodyType, true),
            SubMenu("SoundsMenu", garage, AssetType.SoundType, false),
            SubMenu("PaintMenu", garage, AssetType.ColorType, false)
        };
        string[] tabs = { "Parts", "Sounds", "Paint" };
        for (int i = 0; i < tabs.Length; i++) {
            // The menu is copied into a variable declared inside the loop, so each tab's closure
            // keeps its own menu. A closure over i would see its final value, 3, which is past the
            // array's end.
            GameObject shown = menus[i];
            Button(tabs[i], garage, () => {
                foreach (GameObject other in menus) {
                    other.SetActive(other == shown);
                }
            });
        }

        GameObject container = Obj("Container", garage);
        garageUI.container = container.AddComponent<AssetsContainer>();
        garageUI.container.scrollView = container.AddComponent<UIScrollView>();
        garageUI.container.gridPrefab = gridPrefab;
        // These prefabs come from level 0; building the lobby without it leaves them null.
        garageUI.container.containerButton = containerButton;

        garageUI.infoWindow = Obj("InfoWindow", garage);
        garageUI.bonusLabels = new UILabel[] { Label("SpeedBonus", garageUI.infoWindow), Label("TorqueBonus", garageUI.infoWindow) };
        // SelectButton is a label with its own UIButton, so Commands.Find by its text returns the
        // label object itself.
        garageUI.selectButton = Label("SelectButton", garageUI.infoWindow);
        EventDelegate.Add(garageUI.selectButton.gameObject.AddComponent<UIButton>().onClick, () => garageUI.SelectButton());

        garageUI.rentWindow = Obj("RentWindow", garage, false);
        // Each rent or buy button calls SelectDays with its own fixed value; RentClose has no
        // handler and only hides the rent window.
        Button("Rent7", garageUI.rentWindow, () => garageUI.SelectDays(7));
        Button("Rent30", garageUI.rentWindow, () => garageUI.SelectDays(30));
        Button("BuyMoney", garageUI.rentWindow, () => garageUI.SelectDays(50));
        Button("BuyCristal", garageUI.rentWindow, () => garageUI.SelectDays(0));
        Button("RentClose", garageUI.rentWindow, null, garageUI.rentWindow);

        garageUI.colorManager = BuildColorManager(garage);
    }

    static GameObject SubMenu(string name, GameObject garage, AssetType type0, bool active) {
        GameObject go = Obj(name, garage, active);
        go.AddComponent<UIGrid>();
        SubMenuBuilder builder = go.AddComponent<SubMenuBuilder>();
        builder.baseType = type0;
        builder.button = subMenuButton;
        return go;
    }

    static ColorManager BuildColorManager(GameObject garage) {
        // The colour manager starts hidden.
        GameObject go = Obj("ColorManager", garage, false);
        ColorManager colors = go.AddComponent<ColorManager>();
        colors.mainSprite = Obj("MainColor", go).AddComponent<UISprite>();

        colors.hsvaRing = Obj("HsvaRing", go);
        string[] rings = { "HueRing", "SatRing", "ValRing" };
        float[] ranges = { 360, 180, 180 };
        colors.pivots = new UIWheel[3];
        colors.sprites = new UISprite[3];
        for (int i = 0; i < rings.Length; i++) {
            GameObject ring = Obj(rings[i], colors.hsvaRing);
            colors.sprites[i] = ring.AddComponent<UISprite>();
            colors.pivots[i] = Obj(rings[i] + "Pivot", ring).AddComponent<UIWheel>();
            colors.pivots[i].maxAngle = ranges[i];
            // Each ring's pivot reports changes to OnColorChange; the gloss and reflection sliders
            // below report to OnValueChange.
            EventDelegate.Add(colors.pivots[i].onChange, () => colors.OnColorChange());
        }

        colors.metallicRing = Obj("MetallicRing", go);
        colors.sliders = new UISlider[] {
            Obj("GlossSlider", colors.metallicRing).AddComponent<UISlider>(),
            Obj("ReflectionSlider", colors.metallicRing).AddComponent<UISlider>()
        };
        foreach (UISlider slider in colors.sliders) {
            EventDelegate.Add(slider.onChange, () => colors.OnValueChange());
        }

        Button("ApplyColor", go, () => colors.ApplyButton());
        return colors;
    }

    static void BuildSettings(GameObject ui, GameObject menu) {
        GameObject panel = Obj("Settings", ui, false);
        Switch("SettingsButton", menu, panel, menu);
        SettingsMenu settings = panel.AddComponent<SettingsMenu>();
        settings.adsEnum = Obj("AdsList", panel).AddComponent<UIPopupList>();
        // The popup's value is read when the handler runs, so Commands' slide command, which sets
        // the value before executing onChange, passes the new item to SetAds.
        EventDelegate.Add(settings.adsEnum.onChange, () => settings.SetAds(settings.adsEnum.value));
        Button("SaveSettings", panel, () => settings.SaveSettings());
        Switch("SettingsBack", panel, menu, panel);
    }

    static void BuildStats(GameObject ui, GameObject menu) {
        GameObject panel = Obj("Stats", ui, false);
        Switch("StatsButton", menu, panel, menu);
        StatsMenu stats = panel.AddComponent<StatsMenu>();
        stats.pointsLabel = Label("StatPoints", panel);
        stats.statLabels = new UILabel[] { Label("SpeedStat", panel), Label("TorqueStat", panel) };
        // Each StatType gets an Add and a Remove button named after it. The handler is added once
        // the StatButton exists, and foreach gives every pass its own add and remove variables, so
        // each closure calls its own button.
        foreach (StatType type in Enum.GetValues(typeof(StatType))) {
            StatButton add = Button(type + "Add", panel, null).gameObject.AddComponent<StatButton>();
            add.playerMenu = stats;
            add.statStype = type;
            EventDelegate.Add(add.GetComponent<UIButton>().onClick, () => add.Add());
            StatButton remove = Button(type + "Remove", panel, null).gameObject.AddComponent<StatButton>();
            remove.playerMenu = stats;
            remove.statStype = type;
            EventDelegate.Add(remove.GetComponent<UIButton>().onClick, () => remove.Remove());
        }
        Switch("StatsBack", panel, menu, panel);
    }
    #endregion

    #region Level 2
    static void BuildDrift() {
        GameObject race = Obj("DriftScene", null);
        // The race runs in drift mode with a bot spawned.
        race.AddComponent<MnRace>().raceMode = RaceMode.Drift;

        MnLevel level = race.AddComponent<MnLevel>();
        level.spawnBot = true;
        level.pivotCam = Obj("PivotCam", race);
        // There are two spawn points, the second at x 4. avatarObject and avatarController are
        // sized to match, so only slots 0 and 1 exist for Commands.PlayerCar and Show.
        level.spawnPoint = new Transform[] { Obj("Spawn0", race).transform, Obj("Spawn1", race).transform };
        level.spawnPoint[1].localPosition = new Vector3(4, 0, 0);
        level.avatarObject = new GameObject[level.spawnPoint.Length];
        level.avatarController = new AvatarController[level.spawnPoint.Length];

        race.AddComponent<MnSync>();
        race.AddComponent<LevelStart>();
        race.AddComponent<MnGyro>();
        ClientController controls = Obj("ClientController", race).AddComponent<ClientController>();

        GameObject ui = Obj("GameUI", race);
        MnGameUI gameUI = ui.AddComponent<MnGameUI>();
        gameUI.mainLabel = Label("MainLabel", ui);
        gameUI.bigTimer = Label("BigTimer", ui);
        // Both timers start hidden.
        gameUI.bigTimer.gameObject.SetActive(false);
        gameUI.smallTimer = Label("SmallTimer", ui);
        gameUI.smallTimer.gameObject.SetActive(false);
        gameUI.readyWindow = Obj("ReadyWindow", ui, false);
        // READY is a label with its own UIButton, so it can be clicked by its text.
        gameUI.readyButton = Label("Ready", gameUI.readyWindow, "READY");
        EventDelegate.Add(gameUI.readyButton.gameObject.AddComponent<UIButton>().onClick, () => gameUI.ReadyButton());
        gameUI.menuButton = Button("Menu", gameUI.readyWindow, () => gameUI.MenuButton()).gameObject;
        gameUI.againLabel = Label("AgainLabel", ui);

        MnControlUI controlUI = ui.AddComponent<MnControlUI>();
        controlUI.controlMenu = Obj("Controls", ui);
        UIWheel steering = Obj("SteeringWheel", controlUI.controlMenu).AddComponent<UIWheel>();
        steering.minAngle = -480;
        steering.maxAngle = 480;
        // The steering wheel turns from -480 to 480 and passes its angle to
        // ClientController.DirWheel on every change.
        EventDelegate.Add(steering.onChange, () => controls.DirWheel(steering.angle));
        Label("RPMNeedle", controlUI.controlMenu).gameObject.AddComponent<RPMNeedle>().oneDegree = -0.03f;
        Label("NOSNeedle", controlUI.controlMenu).gameObject.AddComponent<NOSNeedle>().maxDegree = 180;
        Button("Pause", controlUI.controlMenu, () => controlUI.PauseButton());

        controlUI.pauseMenu = Obj("PauseMenu", ui, false);
        Button("Resume", controlUI.pauseMenu, () => controlUI.PauseButton());
        Button("Restart", controlUI.pauseMenu, () => controlUI.RestartButton());
        Button("QuitRace", controlUI.pauseMenu, () => controlUI.QuitButton());

        // The drift UI starts hidden.
        controlUI.driftUI = Obj("DriftUI", ui, false);
        controlUI.driftBonusLabel = Label("DriftBonus", controlUI.driftUI);
        controlUI.multiLabel = Label("Multiplier", controlUI.driftUI);
        controlUI.driftEndLabel = Label("DriftEnd", controlUI.driftUI);
        controlUI.driftEndAnim = controlUI.driftUI.AddComponent<SingleEventTrigger>();
        // When the drift-end trigger fires, the drift end label is shown.
        EventDelegate.Add(controlUI.driftEndAnim.onCall, () => controlUI.driftEndLabel.gameObject.SetActive(true));
        controlUI.driftColors = new Color[] { Color.red, Color.white, Color.green, Color.blue, Color.yellow };

        GameObject board = Obj("DriftBoard", ui);
        MnDriftBoard driftBoard = board.AddComponent<MnDriftBoard>();
        // The board window starts hidden, with the Again and BoardQuit buttons inside it.
        driftBoard.window = Obj("BoardWindow", board, false);
        driftBoard.scoreLabel = Label("Score", driftBoard.window);
        driftBoard.expLabel = Label("RewardExp", driftBoard.window);
        driftBoard.moneyLabel = Label("RewardMoney", driftBoard.window);
        driftBoard.cristalLabel = Label("RewardCristal", driftBoard.window);
        Button("Again", driftBoard.window, () => driftBoard.AgainButton());
        Button("BoardQuit", driftBoard.window, () => driftBoard.QuitButton());
        driftBoard.exp = 60;
        driftBoard.money = 500;
        driftBoard.cristal = 5;
    }
    #endregion
}
