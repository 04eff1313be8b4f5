/*
 * Checks the rules that the whole jobs rest on, one at a time, rather than through full play. Most
 * tests start a level with StartPlaying, then call the game's methods directly, hand planets to
 * other owners, set lives by hand and advance time with Wait or single Engine.Step frames. Several
 * asserts pin exact counts, so each section traces a small worked number: lives against the cap,
 * units launched from a given number of lives, experience across a level boundary, and the moment
 * a turn ends.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;
using Object = UnityEngine.Object;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    // What the scene sets in a planet's serialized fields.
    private static void SetLives(Planet planet, int lives)
    {
        // GetField gives null when Planet has no private instance field named lives, and SetValue
        // on null then throws, failing the test.
        typeof(Planet).GetField("lives", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(planet, lives);
    }

    [Fact]
    public void GlobalsTeamsColoursAndRisingRules()
    {
        Load("Level_1");
        // User and friend share a team, red and violet share another, and neither orange nor
        // neutral is on these.
        Assert.Equal(Globals.GetTeamByPlayer(Globals.Player.User), Globals.GetTeamByPlayer(Globals.Player.PlayerFriend));
        Assert.Equal(Globals.GetTeamByPlayer(Globals.Player.PlayerRed), Globals.GetTeamByPlayer(Globals.Player.PlayerViolet));
        Assert.NotEqual(Globals.GetTeamByPlayer(Globals.Player.User), Globals.GetTeamByPlayer(Globals.Player.PlayerOrange));
        Assert.NotEqual(Globals.GetTeamByPlayer(Globals.Player.PlayerNeutral), Globals.GetTeamByPlayer(Globals.Player.PlayerRed));
        Assert.True(Globals.CheckIsSameTeam(Planet("PlanetUser").gameObject, Planet("PlanetFriend").gameObject));
        Assert.False(Globals.CheckIsSameTeam(Planet("PlanetUser").gameObject, Planet("PlanetNeutral").gameObject));

        // Each pair of hex digits becomes a byte over 255 in red, green, blue, alpha order: FF
        // gives 1, 52 gives 82/255, AB gives 171/255 and 80 gives 128/255.
        Color c = Globals.HexToColor("FF52AB80");
        Assert.Equal(new[] { 1f, 82 / 255f, 171 / 255f, 128 / 255f }, new[] { c.r, c.g, c.b, c.a });
        Assert.Equal(new Color(0.9f, 0.1f, 0.1f), Globals.GetColor(Planet("PlanetRed").gameObject));

        // At level 1 a normal planet caps at 25 units, a big one above 40 and a small one below
        // 25; level 2 raises the normal cap.
        Assert.Equal(25, Globals.GetUnitMaxCountByPlanetType(Planet.PlanetType.Normal, 1));
        Assert.True(Globals.GetUnitMaxCountByPlanetType(Planet.PlanetType.Big, 1) > 40);
        Assert.True(Globals.GetUnitMaxCountByPlanetType(Planet.PlanetType.Small, 1) < 25);
        Assert.True(Globals.GetUnitMaxCountByPlanetType(Planet.PlanetType.Normal, 2) > 25);
        Assert.True(Globals.GetUnitCreatePerRoundByPlanetType(Planet.PlanetType.Small, 1) > 0);
        Assert.True(Globals.GetUnitCreatePerRoundByPlanetType(Planet.PlanetType.Big, 2) > Globals.GetUnitCreatePerRoundByPlanetType(Planet.PlanetType.Big, 1));
        Assert.True(Globals.GetUnitCreateWhenCapturedByPlanetType(Planet.PlanetType.Big, 1) > Globals.GetUnitCreateWhenCapturedByPlanetType(Planet.PlanetType.Small, 1));
        // Unit speed starts at 1 and rises with level, satellite attack delay starts at 1 and
        // falls, and level 2 needs 100 experience with level 3 needing more.
        Assert.Equal(1f, Globals.GetUnitSpeed(1));
        Assert.True(Globals.GetUnitSpeed(2) > 1f);
        Assert.Equal(1f, Globals.GetSatelliteAttackDelay(1));
        Assert.True(Globals.GetSatelliteAttackDelay(2) < 1f);
        Assert.True(Globals.GetPlanetSpeedRotateByPlanetType(Planet.PlanetType.Normal, 2) > Globals.GetPlanetSpeedRotateByPlanetType(Planet.PlanetType.Normal, 1));
        Assert.Equal(100, Globals.GetExperienceForNewLevel(2));
        Assert.True(Globals.GetExperienceForNewLevel(3) > 100);
    }

    [Fact]
    public void PlanetLivesCaptureAndLandingUnits()
    {
        StartPlaying();
        Turn(3.5f);
        Planet user = Planet("PlanetUser"), red = Planet("PlanetRed"), friend = Planet("PlanetFriend");

        // lives are capped; the rest is overproduction, one experience each
        SetLives(friend, 24);
        // Worked: 24 lives plus one helping unit reach the cap of 25; the second unit is over the
        // cap and adds one experience to the friend.
        float experience = Level(Globals.Player.PlayerFriend).Experience;
        friend.HelpByUnit();
        friend.HelpByUnit();
        Assert.Equal(25, friend.Lives);
        Assert.Equal(experience + 1, Level(Globals.Player.PlayerFriend).Experience);

        // a planet's own launch never captures it
        SetLives(red, 1);
        red.AttackByUnit(red.gameObject);
        Assert.Equal(Globals.Player.PlayerRed, Owner(red));

        // another team captures it at zero, with the capture bonus
        SetLives(red, 1);
        red.AttackByUnit(user.gameObject);
        Assert.Equal(Globals.Player.User, Owner(red));
        // The captured red planet is small, so it restarts with the small capture bonus at level
        // 1, and the capture lifts the user to level 2.
        Assert.Equal(Globals.GetUnitCreateWhenCapturedByPlanetType(Planet.PlanetType.Small, 1), red.Lives);
        Assert.Equal(2, Level(Globals.Player.User).Level);

        // a landing unit of the same team adds a life, of another team takes one
        ObjectController objects = Find<ObjectController>();
        // Units are placed 1.2 and 1.5 to the side of their targets, close enough to land within
        // the 1-second wait; the helper is the user's, the friend's teammate.
        GameObject helper = objects.CreateUnit(friend.transform.position + new Vector3(1.2f, 0f), Quaternion.identity);
        helper.GetComponent<MyGameObject>().Player = Globals.Player.User;
        helper.GetComponent<UnitMove>().Target = friend;
        GameObject attacker = objects.CreateUnit(user.transform.position + new Vector3(1.5f, 0f), Quaternion.identity);
        attacker.GetComponent<MyGameObject>().Player = Globals.Player.PlayerRed;
        attacker.GetComponent<UnitMove>().Target = user;
        int userLives = user.Lives;
        // The friend is set to 20 after the units are made, so the landing gives exactly 21; the
        // user's planet loses one life, and the landed helper's object is left inactive.
        SetLives(friend, 20);
        Wait(1f);
        Assert.Equal(21, friend.Lives);
        Assert.Equal(userLives - 1, user.Lives);
        Assert.False(helper.activeSelf);
    }

    [Fact]
    public void OrdersCancelAndOtherPlanetsIgnored()
    {
        StartPlaying();
        Planet user = Planet("PlanetUser");
        // A tap on an enemy planet during preparation selects nothing.
        Do("tap PlanetRed");
        Assert.Equal(GameController.GameState.Preparation, State);
        Assert.False(Planet("PlanetRed").IsSelected);

        // A second tap on the selected planet deselects it and closes the context menu.
        Do("tap PlanetUser");
        Do("tap PlanetUser");
        Assert.Equal(GameController.GameState.Preparation, State);
        Assert.False(user.IsSelected);
        Assert.False(Find<UIController>().ContextUI.enabled);

        // While a target is chosen, a tap on the attacking planet itself cancels: the hint hides
        // and the order goes back to NULL.
        Do("tap PlanetUser");
        Do("click UIController.AttackContextMenu");
        Assert.True(Find<GameCanvasController>().TextTargetSelection.gameObject.activeSelf);
        Do("tap PlanetUser");
        Assert.Equal(GameController.GameState.Preparation, State);
        Assert.False(user.IsSelected);
        Assert.Equal(Planet.PlanetState.NULL, user.CurrentPlanetState);
        Assert.False(Find<GameCanvasController>().TextTargetSelection.gameObject.activeSelf);

        Do("tap PlanetUser");
        Do("click UIController.CancelContextMenu");
        Assert.False(user.IsSelected);
        Assert.Equal(Planet.PlanetState.NULL, user.CurrentPlanetState);

        // More units gives the UnitCreate order and its own icon.
        Do("tap PlanetUser");
        Do("click UIController.MoreUnitsContextMenu");
        Assert.Equal(Planet.PlanetState.UnitCreate, user.CurrentPlanetState);
        Assert.Equal(user.IconMoreUnits, user.Icon.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void PlanetAttackSendsShareOfLivesAboveMinimum()
    {
        StartPlaying();
        Turn(3.5f);
        Planet user = Planet("PlanetUser"), neutral = Planet("PlanetNeutral");
        SetLives(user, 10);
        // Worked with 10 lives: Few sends 2, Medium 5 and LotOf 7.
        Assert.Equal(2, PlanetAttack.GetCountUnitFromAttackPower(PlanetAttack.AttackPower.Few, user));
        Assert.Equal(5, PlanetAttack.GetCountUnitFromAttackPower(PlanetAttack.AttackPower.Medium, user));
        Assert.Equal(7, PlanetAttack.GetCountUnitFromAttackPower(PlanetAttack.AttackPower.LotOf, user));

        // With 30 lives Few makes 8 units and leaves 22, all aimed at the neutral planet; the
        // total of 8 also shows no other unit is live at this point.
        SetLives(user, 30);
        user.PlanetAttack.Target = neutral;
        user.PlanetAttack.CreateUnits(PlanetAttack.AttackPower.Few);
        Assert.Equal(8, Object.FindObjectsOfType<Unit>().Length);
        Assert.Equal(22, user.Lives);
        Assert.All(Object.FindObjectsOfType<UnitMove>(), u => Assert.Equal(neutral, u.Target));

        // A planet holding exactly UnitMinCountforAttack lives launches nothing, so the total
        // stays 8, and it reports it cannot attack.
        SetLives(neutral, Globals.UnitMinCountforAttack);
        neutral.PlanetAttack.Target = user;
        neutral.PlanetAttack.CreateUnits(PlanetAttack.AttackPower.LotOf);
        Assert.Equal(8, Object.FindObjectsOfType<Unit>().Length);
        Assert.False(neutral.GetIsCanAttack());
    }

    [Fact]
    public void PlanetProtectionKeepsAtMostFourSatellites()
    {
        StartPlaying();
        PlanetProtection protection = Planet("PlanetUser").PlanetProtection;
        // Five adds stop at four satellites.
        for (int i = 0; i < 5; i++)
            protection.AddSatellite();
        Assert.Equal(4, protection.CurrentCountSatelite);
        Satellite[] Around() => Object.FindObjectsOfType<Satellite>().Where(s => s.SatelliteRotate.Planet == Planet("PlanetUser")).ToArray();
        // After the wait the four satellites stand at four different local positions, and the
        // planet names the first one found as its target.
        protection.ShowSatellites();
        Wait(0.2f);
        Satellite[] satellites = Around();
        Assert.Equal(4, satellites.Length);
        Assert.Equal(4, satellites.Select(s => s.transform.localPosition).Distinct().Count());
        Assert.False(protection.isCanAddSatellite());
        Assert.Equal(satellites[0].gameObject, Planet("PlanetUser").GetTarget());

        // a satellite falls after its lives run out, and is rebuilt
        for (int hit = 0; hit <= Globals.SatelliteLives; hit++)
            satellites[0].AttackByUnit();
        // SatelliteLives plus one hits are dealt, and after the wait the satellite compares equal
        // to null, which frees a place for a new one.
        Wait(0.1f);
        Assert.True(satellites[0] == null);
        Assert.True(protection.isCanAddSatellite());
        protection.ShowSatellites();
        Wait(0.2f);
        // in the corner left free, not over another
        Assert.Equal(4, Around().Select(s => s.transform.localPosition).Distinct().Count());
    }

    [Fact]
    public void UnitPoolGrowsAndIdlePlanetsWrapRound()
    {
        StartPlaying();
        ObjectController objects = Find<ObjectController>();
        // All 301 units created at one far point are found live at once.
        for (int i = 0; i < 301; i++)
            objects.CreateUnit(new Vector3(20f, 20f), Quaternion.identity);
        Assert.Equal(301, Object.FindObjectsOfType<Unit>().Length);

        // Handing the neutral and red planets to the user and clearing red's order gives three
        // user planets without an order.
        Planet("PlanetNeutral").GetComponent<MyGameObject>().Player = Globals.Player.User;
        Planet("PlanetRed").GetComponent<MyGameObject>().Player = Globals.Player.User;
        Planet("PlanetRed").SetPlanetState(Planet.PlanetState.NULL);
        Assert.Equal(3, objects.GetCountUserPlanetsWithoutState(true));
        // Four calls walk neutral, red, user, then wrap back to neutral.
        string[] order = Enumerable.Range(0, 4).Select(i => objects.GetNextUserPlanetWithoutState().name).ToArray();
        Assert.Equal(new[] { "PlanetNeutral", "PlanetRed", "PlanetUser", "PlanetNeutral" }, order);
    }

    [Fact]
    public void TurnEndsTwoSecondsAfterLastUnitReturns()
    {
        StartPlaying();
        Attack("PlanetUser", "PlanetNeutral");
        Do("click UIController.RunActionMenu");
        Wait(3f);
        Assert.Equal(GameController.GameState.Action, State);
        // Stepping 0.02 seconds until no unit is left, then waiting 1.9 and 0.2 seconds more, pins
        // the end of the turn between 1.9 and 2.1 seconds after the last unit is gone.
        while (Object.FindObjectsOfType<Unit>().Length > 0)
            Engine.Step(0.02f);
        Wait(1.9f);
        Assert.Equal(GameController.GameState.Action, State);
        Wait(0.2f);
        Assert.Equal(GameController.GameState.Preparation, State);

        // fast units back before the first check end the turn once: one production
        for (int i = 0; i < 5; i++)
            Level(Globals.Player.User).AddLevelTo(PlayerLevel.LevelType.Attack);
        Wait(1f);
        Attack("PlanetNeutral", "PlanetUser");
        Do("click UIController.RunActionMenu");
        Do("click UIController.ChangeWorldSpeed");
        int lives = Planet("PlanetUser").Lives;
        Wait(5f);
        // Five attack levels and doubled world speed make the units fast; the expected gain is 12
        // landed units plus exactly one round of big-planet production at level 1, so a second
        // round would fail the assert.
        Assert.Equal(lives + 12 + Globals.GetUnitCreatePerRoundByPlanetType(Planet.PlanetType.Big, 1), Planet("PlanetUser").Lives);
    }

    [Fact]
    public void PlayerExperienceCarriesOverAndPointsAreSpent()
    {
        StartPlaying();
        ObjectController objects = Find<ObjectController>();
        PlayerLevel user = Level(Globals.Player.User), friend = Level(Globals.Player.PlayerFriend);
        // 95 planet attacks leave the user at level 1.
        for (int i = 0; i < 95; i++)
            objects.DestroyUnit(null, ObjectController.DestroyReason.AttackPlanet, Globals.Player.User);
        Assert.Equal(1, user.Level);
        // One satellite kill crosses the 100 needed for level 2, and the 5 above it stay as
        // experience; the friend's 0 shows none went to the ally.
        objects.DestroyUnit(null, ObjectController.DestroyReason.AttackedBySatellite, Globals.Player.User);
        Assert.Equal(2, user.Level);
        Assert.Equal(5, user.Experience);
        Assert.Equal(1, user.PointsNotSpent);
        Assert.Equal(0, friend.Experience);

        // With a point given to the friend too, ObjectController.AddLevelTo spends only the user's
        // point, on production; the friend spends its own through PlayerLevel.AddLevelTo.
        friend.PointsNotSpent = 1;
        objects.AddLevelTo(PlayerLevel.LevelType.Production);
        Assert.Equal(2, user.LivesLevel);
        Assert.Equal(0, user.PointsNotSpent);
        Assert.Equal(1, friend.LivesLevel);
        friend.AddLevelTo(PlayerLevel.LevelType.Protection);
        Assert.Equal(2, friend.ProtectLevel);
        Assert.Equal(0, friend.PointsNotSpent);
    }

    [Fact]
    public void ComputerPlansOnKnownMap()
    {
        StartPlaying();
        PlayerAI friend = Object.FindObjectsOfType<PlayerAI>().First(a => Owner(a) == Globals.Player.PlayerFriend);
        // With its AI type forced, one Do makes the friend attack the neutral planet, and an arrow
        // clone is found after a short wait.
        friend.AiType = PlayerAI.PlayerAIType.MiddleAttackerWeakest;
        friend.Do();
        Planet planet = Planet("PlanetFriend");
        Assert.Equal(Planet.PlanetState.Attack, planet.CurrentPlanetState);
        Assert.Equal(Planet("PlanetNeutral"), planet.PlanetAttack.Target);
        Wait(0.1f);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Arrow(Clone)");

        // a first protector protects until four satellites stand, then attacks when nearly full
        PlayerAI red = Object.FindObjectsOfType<PlayerAI>().First(a => Owner(a) == Globals.Player.PlayerRed);
        red.AiType = PlayerAI.PlayerAIType.StupedFirstProtectorThenAttacker;
        red.Do();
        Assert.Equal(Planet.PlanetState.Protect, Planet("PlanetRed").CurrentPlanetState);
        PlanetProtection protection = Planet("PlanetRed").PlanetProtection;
        // Four satellites shown end the protecting phase: the next Do gives UnitCreate; at 14
        // lives it attacks the user's planet and clears the icon sprite.
        for (int i = 0; i < 4; i++)
            protection.AddSatellite();
        protection.ShowSatellites();
        Wait(0.2f);
        red.Do();
        Assert.Equal(Planet.PlanetState.UnitCreate, Planet("PlanetRed").CurrentPlanetState);
        SetLives(Planet("PlanetRed"), 14);
        red.Do();
        Assert.Equal(Planet.PlanetState.Attack, Planet("PlanetRed").CurrentPlanetState);
        Assert.Equal(Planet("PlanetUser"), Planet("PlanetRed").PlanetAttack.Target);
        Assert.Null(Planet("PlanetRed").Icon.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TextPanelQueueColoursAndSettling()
    {
        StartPlaying();
        TextCanvasController text = Find<TextCanvasController>();
        // The panel is opened and its queue replaced by four hand-made messages.
        Find<UIController>().ShowTextPanel();
        text.TextAndIcons = new[]
        {
            new TextCanvasController.Message { Text = "one", NameLeft = TextCanvasController.Message.IconNames.Кракас },
            new TextCanvasController.Message { Text = "two", NameRight = TextCanvasController.Message.IconNames.Гор },
            new TextCanvasController.Message { Text = "three", NameLeft = TextCanvasController.Message.IconNames.Гор, ColorText = new Color(0f, 1f, 0f) },
            new TextCanvasController.Message { Text = "four" },
        }.ToList();
        // With false the first message shows at once; a message with Кракас on the left takes the
        // red player's colour and the name Krakas.
        text.ShowNextMessage(false);
        Assert.Equal("one", text.Text.text);
        Assert.Equal(Globals.GetColorPlayer(Globals.Player.PlayerRed), text.Text.color);
        Assert.Equal("Krakas", text.TextLeft.text);

        // A call with true 0.02 seconds later keeps the first message, while one 1.1 seconds later
        // moves on.
        Wait(0.02f);
        text.ShowNextMessage(true);
        Assert.Equal("one", text.Text.text);
        Wait(1.1f);
        text.ShowNextMessage(true);
        // Гор on the right gives the friend's colour and the name Ghor on the right, and clears
        // the left name.
        Assert.Equal(Globals.GetColorPlayer(Globals.Player.PlayerFriend), text.Text.color);
        Assert.Equal("Ghor", text.TextRight.text);
        Assert.Equal("", text.TextLeft.text);
        // An explicit ColorText wins over the speaker's colour; a message with no speaker is white
        // with the left image transparent.
        text.ShowNextMessage(true);
        Assert.Equal(new Color(0f, 1f, 0f), text.Text.color);
        text.ShowNextMessage(true);
        Assert.Equal(Color.white, text.Text.color);
        Assert.Equal(0f, text.ImageLeft.color.a);

        // One more call after the last message keeps the state TextShowing until about 1.1 seconds
        // have passed.
        text.ShowNextMessage(true);
        Assert.Equal(GameController.GameState.TextShowing, State);
        Wait(1.1f);
        Assert.Equal(GameController.GameState.Preparation, State);
    }

    [Fact]
    public void LevelRulesForWinAndGameOver()
    {
        StartPlaying("Level_0");
        // Handing the red planet to the user wins Level_0 after a short turn but not Level_1.
        Planet("PlanetRed").GetComponent<MyGameObject>().Player = Globals.Player.User;
        Turn(3f);
        Assert.True(Find<UIController>().GameWinCanvasUI.enabled);

        StartPlaying("Level_1");
        Planet("PlanetRed").GetComponent<MyGameObject>().Player = Globals.Player.User;
        Turn(3f);
        Assert.False(Find<UIController>().GameWinCanvasUI.enabled);

        StartPlaying("Level_0");
        // Losing the user's planet gives game over with an empty reason; losing the ally on
        // Level_2 gives game over with the allies reason.
        Planet("PlanetUser").GetComponent<MyGameObject>().Player = Globals.Player.PlayerRed;
        Turn(3f);
        Assert.True(Find<UIController>().GameOverCanvasUI.enabled);
        Assert.Equal("", Find<GameOverCanvasController>().TextReason.text);

        StartPlaying("Level_2");
        Planet("PlanetFriend").GetComponent<MyGameObject>().Player = Globals.Player.PlayerRed;
        Turn(3f);
        Assert.True(Find<UIController>().GameOverCanvasUI.enabled);
        Assert.Equal("Allies have been destroyed...", Find<GameOverCanvasController>().TextReason.text);
    }

    [Fact]
    public void LanguageEnglishOnFirstStart()
    {
        Load("StartMenu");
        // Russian changes the Loading text; once settings are cleared, a newly opened level falls
        // back to English.
        Lang.ChangeLanguage(Lang.Language.Ru);
        Assert.Equal("Загрузка...", Lang.Loading);
        PlayerPrefs.DeleteAll();
        Open("Level_1");
        Assert.Equal(Lang.Language.En, Lang.CurrentLanguage);
        Assert.Equal("Target selection", Find<GameCanvasController>().TextTargetSelection.text);
    }

    [Fact]
    public void BonusForAllyAndFailedAdsAndPurchase()
    {
        StartPlaying();
        TextCanvasController text = Find<TextCanvasController>();
        // With true the five points go to the ally instead, with their own message.
        Do("click UIController.BonusLevels true");
        Assert.Equal(5, Level(Globals.Player.PlayerFriend).PointsNotSpent);
        Assert.Equal(0, Level(Globals.Player.User).PointsNotSpent);
        Assert.Equal("5 bonus levels for alias!", text.Text.text);

        // A skipped ad and then an ad that is not ready both show the ad error and give no points;
        // the text is blanked between them so the second error must be written anew, and the bonus
        // button ends up hidden.
        Advertisement.ShowAnswer = ShowResult.Skipped;
        Do("click UIController.BonusLevels false");
        Assert.StartsWith("Error loading advertising", text.Text.text);
        Advertisement.ReadyAnswer = false;
        text.Text.text = "";
        Do("click UIController.BonusLevels false");
        Assert.StartsWith("Error loading advertising", text.Text.text);
        Assert.Equal(0, Level(Globals.Player.User).PointsNotSpent);
        Assert.False(Find<GameCanvasController>().ButtonBonusLevels.activeSelf);

        // With the purchase flag set, a click gives five points even though ReadyAnswer is still
        // false.
        PlayerPrefs.SetInt(Globals.IS_BUY, 1);
        Do("click UIController.BonusLevels false");
        Assert.Equal(5, Level(Globals.Player.User).PointsNotSpent);
    }
}
