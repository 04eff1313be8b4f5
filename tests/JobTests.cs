/*
 * Plays each job of the game end to end through the Play helpers: a scene is opened, input goes in
 * as text commands through Do, time advances in 0.02-second frames through Wait or Turn, and the
 * asserts read the scene's objects back. Saved settings, analytics events, ad answers and the
 * engine clock are static and shared, so tests run one at a time, and each either starts from
 * Load, which clears saved settings, restores the ad answers and seeds the random generator with
 * 0, or resets by hand only the state it reads before calling Open.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;
using Object = UnityEngine.Object;

/// <summary>
/// One short test for each job of the game, played as the example plays it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Picks the map marker whose object name is the level number; First throws when there is none,
    /// which fails the test.
    /// </summary>
    private static LevelObject LevelOnMap(string number)
    {
        return Object.FindObjectsOfType<LevelObject>().First(l => l.name == number);
    }

    [Fact]
    public void LevelMapOpensPassedAndNextLevels()
    {
        // Open is used here rather than Load, so settings are cleared by hand and level 4 is saved
        // as current before the menu scene is built.
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt(Globals.CURRENT_LEVEL, 4);
        Open("StartMenu");

        // With level 4 current, level 3 shows its passed sprite, level 4 is selected, and level 5
        // takes the disabled colour and a z rotation other than 0.
        Assert.Equal(LevelOnMap("3").PassedLevel, LevelOnMap("3").GetComponent<SpriteRenderer>().sprite);
        Assert.True(LevelOnMap("4").Selection.activeSelf);
        Assert.Equal(8f, Camera.main.transform.position.x);
        Assert.Equal(LevelOnMap("5").ColorDisabled, LevelOnMap("5").GetComponent<SpriteRenderer>().color);
        Assert.NotEqual(0f, LevelOnMap("5").transform.rotation.z);

        // A tap on a level above the current one keeps the menu open; a tap on level 3 saves 3 as
        // current and loads Level_3.
        Do("tap 5");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Do("tap 3");
        Assert.Equal(3, PlayerPrefs.GetInt(Globals.CURRENT_LEVEL));
        Assert.Equal("Level_3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelStartShowsBriefingMessageByMessage()
    {
        // The 1.2-second wait gives the level time to open its briefing panel; the first message
        // has its speaker's name on the left.
        Load("Level_1");
        Wait(1.2f);
        TextCanvasController text = Find<TextCanvasController>();
        Assert.Equal(GameController.GameState.TextShowing, State);
        Assert.True(text.GetComponent<Canvas>().enabled);
        Assert.Equal("Yarovit", text.TextLeft.text);
        Assert.StartsWith("Hello", text.Text.text);

        // The command runner calls ShowNextMessage with the argument true, which moves on to the
        // second message.
        Do("click TextCanvasController.ShowNextMessage true");
        Assert.StartsWith("You've got an ambitious task", text.Text.text);

        // PassBriefing clicks until the queue is empty, clicks once more and waits, after which
        // the level is in preparation with the game canvas on.
        PassBriefing();
        Assert.Equal(GameController.GameState.Preparation, State);
        Assert.False(text.GetComponent<Canvas>().enabled);
        Assert.True(Find<UIController>().GameCanvasUI.enabled);
    }

    [Fact]
    public void LaterBriefingAppearsOnItsTurn()
    {
        // Three 4-second turns bring level 8 to a later briefing, found by a phrase in its text.
        StartPlaying("Level_8");
        for (int turn = 0; turn < 3; turn++)
            Turn(4f);
        Wait(0.2f);
        Assert.Equal(GameController.GameState.TextShowing, State);
        Assert.Contains("planet with arrow", Find<TextCanvasController>().Text.text);
    }

    [Fact]
    public void AttackOrderGetsTargetAndArrow()
    {
        StartPlaying("Level_1");
        Turn(2.1f);     // a preparation begins; the computer players decide within a second
        // A tap on the user's own planet during preparation selects it and opens the context menu.
        Do("tap PlanetUser");
        Assert.Equal(GameController.GameState.ContextMenu, State);
        Assert.True(Planet("PlanetUser").IsSelected);
        Assert.True(Find<UIController>().ContextUI.enabled);

        // Attack switches to target selection, and the next tap on another planet becomes the
        // order's target.
        Do("click UIController.AttackContextMenu");
        Assert.Equal(GameController.GameState.TargetSelection, State);
        Do("tap PlanetRed");

        Planet user = Planet("PlanetUser");
        Assert.Equal(Planet.PlanetState.Attack, user.CurrentPlanetState);
        Assert.Equal(Planet("PlanetRed"), user.PlanetAttack.Target);
        Assert.Equal(user.IconAttack, user.Icon.GetComponent<SpriteRenderer>().sprite);
        // Arrows are found by their clone name among untagged objects; exactly one exists for the
        // single order.
        IEnumerable<GameObject> Arrows() => GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Arrow(Clone)");
        Assert.Single(Arrows());

        // The arrow stays through the rest of preparation and is gone after a 12-second turn.
        Wait(1f);
        Assert.Single(Arrows());
        Turn(12f);
        Assert.Empty(Arrows());
    }

    [Fact]
    public void TurnCapturesPlanetAndEndsWithProduction()
    {
        StartPlaying("Level_1");
        Attack("PlanetUser", "PlanetNeutral");
        Do("click UIController.RunActionMenu");
        Assert.Equal(GameController.GameState.Action, State);
        // Right after Run, 23 units are in flight and the user's planet is down to 7 lives.
        Assert.Equal(23, Object.FindObjectsOfType<Unit>().Length);
        Assert.Equal(7, Planet("PlanetUser").Lives);

        // Ten seconds later the neutral planet is the user's, at 15 lives with its lives text in
        // the user's colour, no unit is left, and the user's planet is back up to 10.
        Wait(10f);
        Planet neutral = Planet("PlanetNeutral");
        Assert.Equal(Globals.Player.User, Owner(neutral));
        Assert.Equal(Globals.GetColorPlayer(Globals.Player.User), neutral.TextLives.color);
        Assert.Equal(15, neutral.Lives);
        Assert.Empty(Object.FindObjectsOfType<Unit>());
        Assert.Equal(GameController.GameState.Preparation, State);
        Assert.Equal(10, Planet("PlanetUser").Lives);

        // without an order the planet gets the production alone, with More units the creation too
        Turn();
        // Worked numbers: 10 becomes 13 with production alone, then 13 becomes 19, so More units
        // adds 3 on top of the 3 produced.
        Assert.Equal(13, Planet("PlanetUser").Lives);
        Do("tap PlanetUser");
        Do("click UIController.MoreUnitsContextMenu");
        Turn();
        Assert.Equal(19, Planet("PlanetUser").Lives);
    }

    [Fact]
    public void SatelliteTurnsWithPlanetAndStrikesEnemyUnits()
    {
        StartPlaying("Level_1");
        Turn(4f);
        // Single throws on zero or several matches, so after one 4-second turn the red planet must
        // have exactly one satellite.
        Satellite satellite = Object.FindObjectsOfType<Satellite>().Single(s => s.SatelliteRotate.Planet == Planet("PlanetRed"));
        Vector3 before = satellite.transform.position;

        Attack("PlanetUser", "PlanetRed");
        Turn(12f);
        // The satellite has moved with the turning planet, and red's experience of at least 10
        // stands for its hits on the user's units.
        Assert.NotEqual(before, satellite.transform.position);
        Assert.True(Level(Globals.Player.PlayerRed).Experience >= 10);
    }

    [Fact]
    public void ComputerPlayersDecideBeforeTheActionRuns()
    {
        StartPlaying("Level_1");
        // Right after the briefing both computer-held planets already have the Protect order.
        Assert.Equal(Planet.PlanetState.Protect, Planet("PlanetRed").CurrentPlanetState);
        Assert.Equal(Planet.PlanetState.Protect, Planet("PlanetFriend").CurrentPlanetState);

        // Run clicked at this point does not start the action at once: the state stays Preparation
        // and only becomes Action within the next second.
        Turn(2.1f);
        Do("click UIController.RunActionMenu");
        Assert.Equal(GameController.GameState.Preparation, State);
        Wait(1f);
        Assert.Equal(GameController.GameState.Action, State);
    }

    [Fact]
    public void ExperienceGivesPointThatRaisesSkill()
    {
        // Capturing the neutral planet in one turn lifts the user to level 2 with one unspent
        // point, and the add-level buttons appear.
        StartPlaying("Level_1");
        Attack("PlanetUser", "PlanetNeutral");
        Turn(10f);
        PlayerLevel user = Level(Globals.Player.User);
        Assert.Equal(2, user.Level);
        Assert.Equal(1, user.PointsNotSpent);
        GameCanvasController canvas = Find<GameCanvasController>();
        Assert.True(canvas.ButtonsAddLevel.activeSelf);

        // Spending the point on attack sets attack level 2 and hides the buttons; after a 1-second
        // turn the user's planet sends units at GetUnitSpeed(2).
        Do("click UIController.AddLevelToAttackMenu");
        Assert.Equal(2, user.AttackLevel);
        Assert.Equal(0, user.PointsNotSpent);
        Assert.False(canvas.ButtonsAddLevel.activeSelf);
        Turn(1f);
        Assert.Equal(Globals.GetUnitSpeed(2), Planet("PlanetUser").PlanetAttack.UnitSpeed);
    }

    [Fact]
    public void CapturingLastEnemyPlanetShowsWin()
    {
        // In Level_0 the red planet is the last enemy planet, so taking it in a 14-second turn
        // shows the win canvas in place of the game canvas.
        StartPlaying("Level_0");
        Attack("PlanetUser", "PlanetRed");
        Turn(14f);
        Assert.Equal(Globals.Player.User, Owner(Planet("PlanetRed")));
        Assert.True(Find<UIController>().GameWinCanvasUI.enabled);
        Assert.False(Find<UIController>().GameCanvasUI.enabled);
    }

    [Fact]
    public void NextLevelSavesProgressAndLoadsNextScene()
    {
        // From level 1, RunNextLevel saves 2 as current level and loads Level_2; from Level_26,
        // opened without clearing settings, it goes back to StartMenu.
        Load("Level_1");
        Do("click UIController.RunNextLevel");
        Assert.Equal("Level_2", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerPrefs.GetInt(Globals.CURRENT_LEVEL));

        Open("Level_26");
        Do("click UIController.RunNextLevel");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseStopsUnitsAndBackResumes()
    {
        StartPlaying("Level_1");
        Attack("PlanetUser", "PlanetNeutral");
        Do("click UIController.RunActionMenu");
        Do("click UIController.ChangeWorldSpeed");
        Wait(1f);
        // ShowPause is clicked twice, yet the pause canvas is on afterwards and units keep still
        // for a second.
        Do("click UIController.ShowPause");
        Do("click UIController.ShowPause");
        Vector3 position = Find<Unit>().transform.position;
        Wait(1f);
        Assert.Equal(position, Find<Unit>().transform.position);
        Assert.True(Find<UIController>().PauseCanvasUI.enabled);

        // BackToGame keeps the world speed of 2 set by ChangeWorldSpeed before the pause, leaves
        // the game canvas off during the action and lets units move again.
        Do("click UIController.BackToGame");
        Assert.Equal(2f, Find<GameController>().CurrentWorldSpeed);
        Assert.False(Find<UIController>().GameCanvasUI.enabled);
        Wait(0.5f);
        Assert.NotEqual(position, Find<Unit>().transform.position);
    }

    [Fact]
    public void IdlePlanetButtonCentresCameraUntilOrder()
    {
        StartPlaying("Level_1");
        GameCanvasController canvas = Find<GameCanvasController>();
        // At the start the user holds one planet and it has no order, so the counter shows 1.
        Assert.Equal("1", canvas.TextCountPlanetsWithoutState.text);
        // After two clicks the camera stands over that planet at x -5, keeping z -10.
        Do("click UIController.CenteringCameraToPlanetWithoutState");
        Do("click UIController.CenteringCameraToPlanetWithoutState");
        Assert.Equal(new Vector3(-5f, 0f, -10f), Camera.main.transform.position);
        // A pinch of 2 brings the orthographic size to 4, compared to three decimals.
        Do("pinch 2");
        Assert.Equal(4f, Camera.main.orthographicSize, 3);

        // Giving the planet an order drops the counter to 0 and puts the camera back at x 0 with
        // size 8.
        Do("tap PlanetUser");
        Do("click UIController.ProtectContextMenu");
        Assert.Equal("0", canvas.TextCountPlanetsWithoutState.text);
        Assert.Equal(new Vector3(0f, 0f, -10f), Camera.main.transform.position);
        Assert.Equal(8f, Camera.main.orthographicSize, 3);

        // with no idle planet left the button leaves the camera where it is
        Do("click UIController.CenteringCameraToPlanetWithoutState");
        Assert.Equal(new Vector3(0f, 0f, -10f), Camera.main.transform.position);
    }

    [Fact]
    public void WatchedAdGivesFiveSkillPoints()
    {
        StartPlaying("Level_1");
        Do("click UIController.BonusLevels false");
        // Load set the ad answers to ready and Finished, so the user's ad gives five points and
        // the purchase flag stays 0.
        Assert.Equal(5, Level(Globals.Player.User).PointsNotSpent);
        Assert.Equal("5 bonus levels!", Find<TextCanvasController>().Text.text);
        Assert.Equal(0, PlayerPrefs.GetInt(Globals.IS_BUY));

        // a level without an ally
        Object.Destroy(Level(Globals.Player.PlayerFriend).gameObject);
        // The wait lets the frames run so the ally's level is gone before the second bonus, which
        // still gives the user 5 more, 10 in all.
        Wait(0.1f);
        Do("click UIController.BonusLevels false");
        Assert.Equal(10, Level(Globals.Player.User).PointsNotSpent);
    }

    [Fact]
    public void ChosenLanguageIsRestoredWhenSceneStarts()
    {
        // Russian is chosen so its saved value can be read back; English is then chosen and the
        // Russian value written back by hand, so Russian texts in the level can only come from the
        // saved setting read at scene start.
        Load("StartMenu");
        Lang.ChangeLanguage(Lang.Language.Ru);
        int saved = PlayerPrefs.GetInt(Globals.Language);
        Lang.ChangeLanguage(Lang.Language.En);
        PlayerPrefs.SetInt(Globals.Language, saved);
        Open("Level_1");
        Wait(1.2f);
        Assert.Equal("Яровит", Find<TextCanvasController>().TextLeft.text);
        Assert.StartsWith("Приветствую", Find<TextCanvasController>().Text.text);
    }

    [Fact]
    public void SceneryFillsStarsAndKeepsTextsUpright()
    {
        Load("Level_1");
        Quaternion sky = Find<SlowRotation>().transform.rotation;
        Wait(2f);
        Assert.Equal(1000, Find<ParticleSystem>().particles.Length);
        Assert.NotEqual(sky, Find<SlowRotation>().transform.rotation);
        Assert.NotEqual(Quaternion.identity, Planet("PlanetUser").transform.rotation);
        // A z rotation of 0 to four decimals means the lives text stays upright while its planet
        // has turned away from identity.
        Assert.Equal(0f, Planet("PlanetUser").TextLives.transform.rotation.z, 4);
        Assert.Equal(0f, Find<TransparentImage>().GetComponent<SpriteRenderer>().color.a);
        Assert.True(Find<Side>().IsVisibled);
    }

    [Fact]
    public void LevelStartReportsLoadEvent()
    {
        // Events is static, so it is cleared first; settings are not cleared, and the user name is
        // saved before Open so the level can report it with the scene name.
        Analytics.Events.Clear();
        Scenes.Register();
        PlayerPrefs.SetString(Globals.USER_NAME, "Ann");
        Open("Level_3");
        var load = Analytics.Events.First(e => e.Key == "Load Level");
        Assert.Equal("Level_3", load.Value["Level"]);
        Assert.Equal("Ann", load.Value["UserName"]);
    }
}
