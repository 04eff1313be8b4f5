/*
 * Builds every scene of the game in code and hands SceneManager.AddToBuild a builder for each
 * scene name, in order. Each builder creates objects through Make, attaches components and fills
 * their public references directly, while private serialized fields are written by reflection
 * through Serialize. A level scene first builds its players, then unit, satellite and arrow
 * templates that are passed to Engine.KeepAsPrefab and to the components that use them, then
 * planets, the level script picked by number, cameras, controllers and canvases. Pictures are new
 * Sprite objects that carry only a name, so sprite checks elsewhere compare instances.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the engine would load them from its scene files, and
/// registered in build order: StartMenu, then Level_0 to Level_26. Pictures are blank sprites.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Sets both the number of Level_N scenes registered and the number of level icons the start
    /// menu lays out, so the two always match.
    /// </summary>
    public const int LevelCount = 27;

    public static void Register()
    {
        // A non-zero count means registration has already happened; returning here keeps a second
        // call from adding StartMenu and every level a second time.
        if (SceneManager.sceneCountInBuildSettings > 0)
            return;
        SceneManager.AddToBuild("StartMenu", BuildStartMenu);
        for (int i = 0; i < LevelCount; i++)
        {
            // The copy is needed because a C# for loop shares one variable across iterations.
            // Without it, every lambda would read i after the loop ended and build level 27.
            int number = i;
            SceneManager.AddToBuild("Level_" + number, () => BuildLevel(number));
        }
    }

    /// <summary>
    /// The position is set before SetParent, which keeps world position by default, so x and y are
    /// always world coordinates. For example, a child made at (-5, 0) under a planet at (-5, 0)
    /// sits on the planet's centre.
    /// </summary>
    private static GameObject Make(string name, float x = 0f, float y = 0f, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0f);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        return go;
    }

    private static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    // What a scene file sets in the inspector, private serialized fields included.
    private static void Serialize(object component, string field, object value)
    {
        // GetField searches the component's runtime type with public and non-public instance
        // flags. A name that does not exist returns null, and the call then throws instead of
        // skipping silently.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }

    private static Camera MainCamera()
    {
        // The MainCamera tag is what lets Camera.main, used by Screen, find this camera. At z of
        // -10 the camera looks at the z 0 plane where Make puts everything, and an orthographic
        // size of 8 shows 16 units of height.
        GameObject go = Make("MainCamera", tag: "MainCamera");
        go.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = go.AddComponent<Camera>();
        camera.orthographicSize = 8f;
        go.AddComponent<CameraCentering>();
        return camera;
    }

    private static Text MakeText(string name, GameObject parent, bool isActive = true)
    {
        GameObject go = Make(name, parent: parent);
        // Texts created inactive, such as TextLoading, stay hidden until a controller activates
        // them; Screen checks activeSelf to decide whether to print them.
        go.SetActive(isActive);
        return go.AddComponent<Text>();
    }

    private static void BuildStartMenu()
    {
        MainCamera();
        MainMenuController menu = Make("MainMenu").AddComponent<MainMenuController>();
        menu.TextLoading = MakeText("TextLoading", menu.gameObject, false);
        // One sprite instance is shared by every level because Screen marks a level as passed only
        // when its renderer holds this exact PassedLevel object.
        Sprite passed = Blank("passed");
        for (int number = 0; number < LevelCount; number++)
        {
            // Icons are named "0" to "26", the names a tap command looks up, and spaced 2 units
            // apart on x, so level 5 sits at (10, 0).
            GameObject level = Make(number.ToString(), number * 2f, 0f);
            level.AddComponent<CircleCollider2D>();
            level.AddComponent<SpriteRenderer>().sprite = Blank("level");
            Make("Number", parent: level).AddComponent<TextMesh>();
            GameObject selection = Make("Selection", parent: level);
            selection.AddComponent<SpriteRenderer>();
            LevelObject levelObject = level.AddComponent<LevelObject>();
            levelObject.Speed = 10f;
            levelObject.Selection = selection;
            levelObject.PassedLevel = passed;
            levelObject.ColorDisabled = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }

    private static void BuildLevel(int number)
    {
        // Each of the six Globals.Player values gets one object, because Globals.GetColorPlayer
        // and GameCanvasController look players up by this tag and owner. The neutral player is
        // given no AI type, so it gets no PlayerAI.
        MakePlayer(Globals.Player.User, new Color(0.2f, 0.8f, 0.2f), PlayerAI.PlayerAIType.User);
        MakePlayer(Globals.Player.PlayerFriend, new Color(0.2f, 0.5f, 1f), PlayerAI.PlayerAIType.StupedFirstProtectorThenAttacker);
        MakePlayer(Globals.Player.PlayerRed, new Color(0.9f, 0.1f, 0.1f), PlayerAI.PlayerAIType.MiddleFirstProtectorThenAttackerWeakest);
        MakePlayer(Globals.Player.PlayerOrange, new Color(1f, 0.6f, 0f), PlayerAI.PlayerAIType.SoStuped);
        MakePlayer(Globals.Player.PlayerViolet, new Color(0.6f, 0.2f, 0.9f), PlayerAI.PlayerAIType.StupedAttacker);
        MakePlayer(Globals.Player.PlayerNeutral, new Color(0.7f, 0.7f, 0.7f), null);

        // The unit template has a small trigger collider of radius 0.05. Its UnitMove is created
        // and assigned to Unit.UnitMove in the same statement, and below it becomes
        // ObjectController.Unit.
        GameObject unit = Make("Unit", tag: "Unit");
        unit.AddComponent<MyGameObject>();
        unit.AddComponent<SpriteRenderer>();
        CircleCollider2D unitCollider = unit.AddComponent<CircleCollider2D>();
        unitCollider.radius = 0.05f;
        unitCollider.isTrigger = true;
        unit.AddComponent<Unit>().UnitMove = unit.AddComponent<UnitMove>();
        Engine.KeepAsPrefab(unit);

        // Satellite is given references to its own attack and rotate components. Screen counts a
        // planet's satellites through SatelliteRotate.Planet, so that reference has to be
        // reachable from here.
        GameObject satellite = Make("Satellite");
        satellite.AddComponent<MyGameObject>();
        satellite.AddComponent<SpriteRenderer>();
        satellite.AddComponent<CircleCollider2D>().radius = 0.1f;
        SatelliteAttack satelliteAttack = satellite.AddComponent<SatelliteAttack>();
        SatelliteRotate satelliteRotate = satellite.AddComponent<SatelliteRotate>();
        Satellite satelliteScript = satellite.AddComponent<Satellite>();
        satelliteScript.SatelliteAttack = satelliteAttack;
        satelliteScript.SatelliteRotate = satelliteRotate;
        Engine.KeepAsPrefab(satellite);

        GameObject arrow = Make("Arrow");
        Make("ArrowSprite", parent: arrow).AddComponent<SpriteRenderer>();
        Engine.KeepAsPrefab(arrow);

        // Collider radius follows planet type: 1 for Big, 0.75 for Normal and 0.5 for Small. So
        // PlanetUser gets radius 1 at (-5, 0), and PlanetNeutral and PlanetRed get 0.5. Every
        // planet receives the same arrow and satellite templates.
        MakePlanet("PlanetUser", Globals.Player.User, Planet.PlanetType.Big, 30, -5f, 0f, arrow, satellite);
        MakePlanet("PlanetFriend", Globals.Player.PlayerFriend, Planet.PlanetType.Normal, 20, -3f, 4f, arrow, satellite);
        MakePlanet("PlanetNeutral", Globals.Player.PlayerNeutral, Planet.PlanetType.Small, 5, 0f, -3f, arrow, satellite);
        MakePlanet("PlanetRed", Globals.Player.PlayerRed, Planet.PlanetType.Small, 8, 5f, 1f, arrow, satellite);

        GameObject level = Make("Level");
        // The level script is found by name in the assembly that declares LevelComponent, so
        // Level_3 adds the type Level3. GameController.Start later searches for it with
        // FindObjectOfType<LevelComponent>.
        level.AddComponent(typeof(LevelComponent).Assembly.GetType("Level" + number));
        LevelImages images = level.AddComponent<LevelImages>();
        // Every public Sprite field of LevelImages is filled with a sprite named after the field,
        // so a new Sprite field is covered without changing this loop.
        foreach (FieldInfo f in typeof(LevelImages).GetFields().Where(f => f.FieldType == typeof(Sprite)))
            f.SetValue(images, Blank(f.Name));

        Camera cameraMain = MainCamera();
        cameraMain.gameObject.AddComponent<CameraZoom>();
        Camera cameraUI = Make("UICamera").AddComponent<Camera>();

        // GameController, ObjectController and UIController share one object, and their references
        // are set here. This means the FindObjectOfType fallbacks in GameController.Start find
        // them already filled.
        GameObject controller = Make("GameController");
        GameController gameController = controller.AddComponent<GameController>();
        gameController.ObjectController = controller.AddComponent<ObjectController>();
        gameController.ObjectController.Unit = unit;
        UIController ui = controller.AddComponent<UIController>();
        gameController.UiController = ui;
        ui.CameraMain = cameraMain;
        ui.CameraUI = cameraUI;
        // The flag decides which canvases are visible when the level opens. Context, game,
        // pause-button and text canvases start on; game-over, win, pause and speed canvases start
        // off. Screen lists the names of the enabled ones.
        ui.ContextUI = MakeCanvas("ContextCanvas", true);
        ui.GameCanvasUI = MakeCanvas("GameCanvas", true);
        ui.GameOverCanvasUI = MakeCanvas("GameOverCanvas", false);
        ui.GameWinCanvasUI = MakeCanvas("GameWinCanvas", false);
        ui.PauseCanvasUI = MakeCanvas("PauseCanvas", false);
        ui.PauseButtonCanvasUI = MakeCanvas("PauseButtonCanvas", true);
        ui.TextCanvasUI = MakeCanvas("TextCanvas", true);
        ui.GameSpeedCanvasUI = MakeCanvas("GameSpeedCanvas", false);

        GameObject gameCanvas = ui.GameCanvasUI.gameObject;
        GameCanvasController gameCanvasController = gameCanvas.AddComponent<GameCanvasController>();
        gameCanvasController.TextTargetSelection = MakeText("TextTargetSelection", gameCanvas, false);
        gameCanvasController.TextCountPlanetsWithoutState = MakeText("TextCountPlanetsWithoutState", gameCanvas);
        gameCanvasController.ButtonsAddLevel = Make("ButtonsAddLevel", parent: gameCanvas);
        gameCanvasController.ButtonBonusLevels = Make("ButtonBonusLevels", parent: gameCanvas);
        gameCanvasController.ButtonBonusLevelsFriend = Make("ButtonBonusLevelsFriend", parent: gameCanvas);
        // Bonus buttons start hidden and appear only through
        // GameCanvasController.ShowBonusLevelsButtons.
        gameCanvasController.ButtonBonusLevels.SetActive(false);
        gameCanvasController.ButtonBonusLevelsFriend.SetActive(false);

        GameObject gameOverCanvas = ui.GameOverCanvasUI.gameObject;
        gameOverCanvas.AddComponent<GameOverCanvasController>().TextReason = MakeText("TextReason", gameOverCanvas);

        GameObject textCanvas = ui.TextCanvasUI.gameObject;
        TextCanvasController textController = textCanvas.AddComponent<TextCanvasController>();
        // The panel sits at y of -150 under the text canvas, and its texts and images are made as
        // its children.
        GameObject panel = Make("Panel", 0f, -150f, textCanvas);
        textController.Panel = panel.AddComponent<RectTransform>();
        textController.Text = MakeText("Text", panel);
        textController.TextLeft = MakeText("TextLeft", panel);
        textController.TextRight = MakeText("TextRight", panel);
        textController.ImageLeft = Make("ImageLeft", parent: panel).AddComponent<Image>();
        textController.ImageRight = Make("ImageRight", parent: panel).AddComponent<Image>();

        GameObject stars = Make("Starfield");
        stars.AddComponent<ParticleSystem>();
        stars.AddComponent<Starfield>();
        stars.AddComponent<SlowRotation>();
        GameObject side = Make("Side");
        side.AddComponent<SpriteRenderer>();
        side.AddComponent<Side>();
        GameObject transparent = Make("TransparentImage");
        transparent.AddComponent<SpriteRenderer>();
        transparent.AddComponent<TransparentImage>();
    }

    private static void MakePlayer(Globals.Player player, Color color, PlayerAI.PlayerAIType? aiType)
    {
        // The enum name becomes the object name, for example "PlayerRed". The Player tag is what
        // Globals.GetColorPlayer searches for.
        GameObject go = Make(player.ToString(), tag: "Player");
        go.AddComponent<MyGameObject>().Player = player;
        go.AddComponent<PlayerLevel>();
        PlayerProperties properties = go.AddComponent<PlayerProperties>();
        properties.Color = color;
        properties.Image = Blank("image");
        properties.Planet = Blank("planet");
        if (aiType.HasValue)
            go.AddComponent<PlayerAI>().AiType = aiType.Value;
    }

    private static void MakePlanet(string name, Globals.Player owner, Planet.PlanetType type, int lives, float x, float y, GameObject arrow, GameObject satellite)
    {
        // Lives and Icon are placed in world coordinates relative to the planet: PlanetUser at
        // (-5, 0) puts its icon at (-5.8, 0.8). Both of these children, Lives and Icon, get
        // DontRotateWithParent.
        GameObject go = Make(name, x, y, tag: "Planet");
        go.AddComponent<MyGameObject>().Player = owner;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>().radius = type == Planet.PlanetType.Big ? 1f : type == Planet.PlanetType.Normal ? 0.75f : 0.5f;
        go.AddComponent<PlanetAttack>().Arrow = arrow;
        go.AddComponent<PlanetProtection>().Satelite = satellite;
        go.AddComponent<PlanetRotate>();
        Planet planet = go.AddComponent<Planet>();
        // lives and planetType are private serialized fields of Planet, so they are set through
        // Serialize rather than by assignment.
        Serialize(planet, "lives", lives);
        Serialize(planet, "planetType", type);
        GameObject livesText = Make("Lives", x, y, go);
        planet.TextLives = livesText.AddComponent<TextMesh>();
        livesText.AddComponent<DontRotateWithParent>();
        planet.Icon = Make("Icon", x - 0.8f, y + 0.8f, go);
        planet.Icon.AddComponent<SpriteRenderer>();
        planet.Icon.AddComponent<DontRotateWithParent>();
        planet.Selection = Make("Selection", x, y, go).AddComponent<SpriteRenderer>();
        planet.IconAttack = Blank("attack");
        planet.IconProtection = Blank("protection");
        planet.IconMoreUnits = Blank("more units");
    }

    private static Canvas MakeCanvas(string name, bool isEnabled)
    {
        Canvas canvas = Make(name).AddComponent<Canvas>();
        canvas.enabled = isEnabled;
        return canvas;
    }
}
