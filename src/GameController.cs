/*
 * Runs the turn cycle of Preparation, where players give orders, and Action, where the turn is
 * computed, and raises static events for each phase, for game over and for a win. SetStateAsAction
 * waits while any blocker is registered and resumes when RemoveBloker empties the list.
 * SetStateAsPreparation(true) closes a turn once, then asks the level script whether the game is
 * lost, won or continues. World speed is a plain field that Pause and Resume save and restore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Контроллер игрового процесса: состояние хода, скорость мира, события хода.
/// </summary>
public class GameController : MonoBehaviour
{
    public delegate void RunActionEventHandler();
    /// <summary>
    /// The events are static, so subscribers can attach to them without a reference to this
    /// controller.
    /// </summary>
    public static event RunActionEventHandler RunActionEvent;                  // Событие начала расчёта хода.
    public delegate void PreparationActionEventHandler(bool isLastWasAction);
    public static event PreparationActionEventHandler PreparationActionEvent;  // Событие подготовки хода.
    public delegate void GameOverEventHandler(bool isShowReason);
    public static event GameOverEventHandler GameOverEvent;                    // Событие поражения.
    public delegate void WinEventHandler(int level);
    public static event WinEventHandler WinEvent;                              // Событие победы.

    public enum GameState
    {
        Preparation, ContextMenu, TargetSelection, Action, TextShowing
    }

    public ObjectController ObjectController;
    public UIController UiController;
    public GameState CurrentGameState;
    public float CurrentWorldSpeed = 1;

    private LevelComponent level;                                   // Скрипт уровня.
    private float speedBeforePause;
    private List<GameObject> blokers = new List<GameObject>();      // Компьютерные игроки, которые ещё решают.
    private bool isActionWaiting;
    /// <summary>
    /// Starting as true lets FirstPreparation's call with true pass the guard, so the opening
    /// preparation runs the game-over and win checks and calls DoOnRunPreparationActoin(0).
    /// </summary>
    private bool isActionRunning = true;                            // первая подготовка - как после хода
    private int preparationCount;
    private int actionCount;

    void Start()
    {
        Lang.LoadLanguage();
        if (ObjectController == null)
            ObjectController = FindObjectOfType<ObjectController>();
        if (UiController == null)
            UiController = FindObjectOfType<UIController>();
        level = FindObjectOfType<LevelComponent>();
        // Первая подготовка - когда все скрипты сцены уже запущены.
        StartCoroutine(FirstPreparation());
    }

    private IEnumerator FirstPreparation()
    {
        yield return null;
        SetStateAsPreparation(true);
    }

    public void SetStateAsPreparation(bool isLastWasAction = false)
    {
        // ход заканчивается один раз, даже если юниты вернулись до первой проверки
        if (isLastWasAction && !isActionRunning)
            return;
        // Clearing the flag makes any further call with true in the same turn return at the guard;
        // only SetStateAsAction sets it again.
        if (isLastWasAction)
            isActionRunning = false;
        CurrentGameState = GameState.Preparation;
        if (PreparationActionEvent != null)
            PreparationActionEvent(isLastWasAction);
        // A call with false only resets the state and raises the event, without checking the
        // outcome or counting a preparation.
        if (!isLastWasAction)
            return;

        // Game over is checked before a win, so a board that meets both conditions counts as a
        // loss. preparationCount grows only while the game continues.
        if (level.IsGameOver())
        {
            if (GameOverEvent != null)
                GameOverEvent(level.IsGameOverByAlliesDestroyed());
        }
        else if (level.IsWin())
        {
            if (WinEvent != null)
                WinEvent(PlayerPrefs.GetInt(Globals.CURRENT_LEVEL, 1));
        }
        else
            level.DoOnRunPreparationActoin(preparationCount++);
    }

    public void SetStateAsContextMenu()
    {
        CurrentGameState = GameState.ContextMenu;
    }

    public void SetStateAsTargetSelection()
    {
        CurrentGameState = GameState.TargetSelection;
    }

    public void SetStateAsTextShowing()
    {
        CurrentGameState = GameState.TextShowing;
    }

    /// <summary>
    /// Расчёт хода начинается, когда все компьютерные игроки отдали приказы.
    /// </summary>
    public void SetStateAsAction()
    {
        // For example, with two blockers registered the request is stored. Removing the first
        // keeps the wait, and removing the second runs this method again.
        if (blokers.Count > 0)
        {
            isActionWaiting = true;
            return;
        }
        isActionWaiting = false;
        isActionRunning = true;
        CurrentGameState = GameState.Action;
        if (RunActionEvent != null)
            RunActionEvent();
        // The count is passed and then incremented, so the first turn reports 0.
        level.DoOnRunActoin(actionCount++);
        // ход без полёта юнитов тоже заканчивается
        ObjectController.CheckUnitsIsCreated();
    }

    public void AddBloker(GameObject bloker)
    {
        blokers.Add(bloker);
    }

    public void RemoveBloker(GameObject bloker)
    {
        blokers.Remove(bloker);
        if (blokers.Count == 0 && isActionWaiting)
            SetStateAsAction();
    }

    public void SetWorldSpeed(float speed)
    {
        CurrentWorldSpeed = speed;
    }

    public void Pause()
    {
        if (CurrentWorldSpeed != 0)     // вторая пауза не затирает скорость до первой
            speedBeforePause = CurrentWorldSpeed;
        CurrentWorldSpeed = 0;
    }

    public void Resume()
    {
        // For example, speed 2, then Pause gives 0, a second Pause keeps 0, and Resume gives 2.
        // Without an earlier Pause, speedBeforePause is still 0.
        CurrentWorldSpeed = speedBeforePause;
    }
}
