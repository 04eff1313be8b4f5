/*
 * Renders the running game as text for Program to print after each command. The header line gives
 * the scene name, plus game state and speed when a GameController exists, plus camera position and
 * size when Camera.main exists. On the start menu it groups the level icons by state. In a level
 * it lists the enabled canvases, any visible text, one line per planet and per player level, and a
 * summary line. Values are read from component fields, and LevelObject's private isEnabled field
 * is read through reflection.
 */
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What the screen shows, as plain text.
/// </summary>
public static class Screen
{
    public static string Show()
    {
        var s = new StringBuilder();
        Camera camera = Camera.main;
        GameController game = Object.FindObjectOfType<GameController>();
        s.Append("== ").Append(SceneManager.GetActiveScene().name);
        if (game != null)
            s.Append(" | state ").Append(game.CurrentGameState).Append(" | speed ").Append(game.CurrentWorldSpeed);
        if (camera != null)
            s.Append(" | camera ").Append(camera.transform.position).Append(" size ").Append(camera.orthographicSize.ToString("0.##"));
        s.AppendLine();

        MainMenuController menu = Object.FindObjectOfType<MainMenuController>();
        if (menu != null && menu.TextLoading.gameObject.activeSelf)
            s.AppendLine(menu.TextLoading.text);
        LevelObject[] levels = Object.FindObjectsOfType<LevelObject>();
        // The inner loop moves last forward while the next level has the same state as the first
        // of the group; the outer loop then starts after it. For example, states open, locked,
        // locked print "levels: 0 open, 1-2 locked". The order is whatever FindObjectsOfType
        // returns, and nothing is printed when there are no levels.
        for (int first = 0, last; first < levels.Length; first = last + 1)
        {
            // neighbours in the same state are shown together, as "2-26 locked"
            for (last = first; last + 1 < levels.Length && LevelState(levels[last + 1]) == LevelState(levels[first]); last++)
            {
            }
            s.Append(first == 0 ? "levels: " : ", ").Append(levels[first].name).Append(first == last ? "" : "-" + levels[last].name)
                .Append(' ').Append(LevelState(levels[first])).Append(last + 1 == levels.Length ? "\n" : "");
        }
        // Without a GameController this is the start menu, and the level-only lookups below are
        // skipped.
        if (game == null)
            return s.ToString();

        s.Append("canvases on:").AppendLine(string.Concat(Object.FindObjectsOfType<Canvas>().Where(c => c.enabled).Select(c => " " + c.name)));
        TextCanvasController text = Object.FindObjectOfType<TextCanvasController>();
        if (text.GetComponent<Canvas>().enabled)
            s.Append("text [").Append(text.TextLeft.text).Append(" | ").Append(text.TextRight.text).Append("] ").AppendLine(text.Text.text);
        GameOverCanvasController gameOver = Object.FindObjectOfType<GameOverCanvasController>();
        // The reason is printed only while the game-over canvas is on and the text is not empty.
        if (gameOver.GetComponent<Canvas>().enabled && gameOver.TextReason.text != "")
            s.AppendLine(gameOver.TextReason.text);
        // A planet's satellite count is the number of satellites whose SatelliteRotate.Planet is
        // that planet. Fixed column widths keep the rows aligned.
        foreach (Planet p in Object.FindObjectsOfType<Planet>())
            s.AppendLine(string.Format("  {0,-14} {1,-13} lives {2,3}  order {3,-10} satellites {4}{5}", p.name, p.GetComponent<MyGameObject>().Player,
                p.Lives, p.CurrentPlanetState, Object.FindObjectsOfType<Satellite>().Count(x => x.SatelliteRotate.Planet == p), p.IsSelected ? "  selected" : ""));
        foreach (PlayerLevel l in Object.FindObjectsOfType<PlayerLevel>())
            s.AppendLine(string.Format("  {0,-13} level {1}  exp {2}  points {3}  attack {4} protection {5} production {6}", l.GetComponent<MyGameObject>().Player,
                l.Level, l.Experience, l.PointsNotSpent, l.AttackLevel, l.ProtectLevel, l.LivesLevel));
        GameCanvasController gameCanvas = Object.FindObjectOfType<GameCanvasController>();
        s.Append("units in flight ").Append(Object.FindObjectsOfType<Unit>().Length)
            .Append(" | idle planets ").Append(gameCanvas.TextCountPlanetsWithoutState.text)
            .Append(" | add-level buttons ").Append(gameCanvas.ButtonsAddLevel.activeSelf ? "shown" : "hidden")
            .Append(" | bonus buttons ").AppendLine(gameCanvas.ButtonBonusLevels.activeSelf ? "shown" : "hidden");
        return s.ToString();
    }

    private static string LevelState(LevelObject level)
    {
        // The checks run in order, so a level that is not enabled shows "locked" even if its
        // selection object is active.
        if (!(bool)typeof(LevelObject).GetField("isEnabled", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(level))
            return "locked";
        if (level.Selection.activeSelf)
            return "selected";
        // This is a reference comparison with PassedLevel, so "passed" appears only when the
        // renderer holds that very sprite.
        return level.GetComponent<SpriteRenderer>().sprite == level.PassedLevel ? "passed" : "open";
    }
}
