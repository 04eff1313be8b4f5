/*
 * Switches canvases in response to button presses and to selection and game events, and turns menu
 * actions into GameController state changes and ObjectController calls. OnEnable subscribes to
 * selection, target, preparation, game over and win events, and OnDisable unsubscribes from them.
 * Context menu actions close the menu, act on the selected planet and return the camera to where
 * it was. Bonus levels are granted straight away after a purchase, after a finished rewarded ad,
 * or not at all; each outcome is reported through the TextCanvasController message queue.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIController : MyMonoBehaviour
{
    public Camera CameraMain;
    public Camera CameraUI; // Камера интрефейса
    public Canvas ContextUI;    // Контекстная панель
    public Canvas GameCanvasUI; // Стандартная панель
    public Canvas GameOverCanvasUI;
    public Canvas GameWinCanvasUI;
    public Canvas PauseCanvasUI;
    public Canvas PauseButtonCanvasUI;
    public Canvas TextCanvasUI;
    public Canvas GameSpeedCanvasUI;

    /// <summary>
    /// Kept in a field because the ad callback receives only the result.
    /// </summary>
    private Boolean _isFriend;                      // признак того, что предоставляются бонусные уровни союзнику

    void Start()
    {
        // The context menu and the text panel start hidden until a selection or a text request
        // turns them on.
        ContextUI.enabled = false;
        TextCanvasUI.enabled = false;
        base.Start();
    }

    void Update()
    {

    }

    public void ShowContextMenu()    //показать контекстное меню
    {
        ContextUI.enabled = true;
        GameCanvasUI.enabled = false;
    }

    public void HideContextMenu()    //скрыть контекстное меню
    {
        ContextUI.enabled = false;
        GameCanvasUI.enabled = true;
    }

    #region Handler Events

    private void OnEnable()
    {
        ObjectController.SelectEvent += OnSelect;
        ObjectController.SelectTargetEvent += OnselectTarget;
        GameController.PreparationActionEvent += OnPreparationAction;
        GameController.GameOverEvent += OnGameOver;
        GameController.WinEvent += OnWin;
    }

    private void OnDisable()
    {
        ObjectController.SelectEvent -= OnSelect;
        ObjectController.SelectTargetEvent -= OnselectTarget;
        GameController.PreparationActionEvent -= OnPreparationAction;
        GameController.GameOverEvent -= OnGameOver;
        GameController.WinEvent -= OnWin;
    }

    private void OnWin(int level)
    {
        ContextUI.enabled = false;
        GameCanvasUI.enabled = false;
        GameWinCanvasUI.enabled = true;
    }

    private void OnGameOver(bool isShowReason)
    {
        ContextUI.enabled = false;
        GameCanvasUI.enabled = false;
        GameOverCanvasUI.enabled = true;
        if(isShowReason)
            GameOverCanvasUI.GetComponent<GameOverCanvasController>().ShowReason();
    }

    /// <summary>
    /// ObjectController sends null on deselect, which closes the menu here.
    /// </summary>
    private void OnSelect(GameObject gameObj)
    {
        if (gameObj != null)
            ShowContextMenu();
        else
            HideContextMenu();
    }

    private void OnselectTarget(GameObject gameObj)
    {
        // Hidden whether a target was picked or null was sent after the selected planet was tapped
        // again.
        GameCanvasUI.GetComponent<GameCanvasController>().TextTargetSelection.gameObject.SetActive(false);
    }

    private void OnPreparationAction(bool isLastWasAction)
    {
        // When the computed turn ends, the speed canvas that RunActionMenu showed is replaced by
        // the normal game canvas.
        if (isLastWasAction)
        {
            GameCanvasUI.enabled = true;
            GameSpeedCanvasUI.enabled = false;
        }
    }
    #endregion

    #region ContextMenu
    public void CancelContextMenu()
    {
        HideContextMenu();
        gameController.SetStateAsPreparation();
        // Deselect raises SelectEvent with null, which also reaches OnSelect and hides the menu a
        // second time; doing so again has no further effect.
        gameController.ObjectController.Deselect();
    }

    public void AttackContextMenu()
    {
        HideContextMenu();
        // In TargetSelection state, ObjectController.Touch sends the next planet tap to
        // SelectTargetEvent. The hint shown below is hidden again by OnselectTarget.
        gameController.SetStateAsTargetSelection();
        Camera.main.GetComponent<CameraCentering>().ReturnToPreviousPosition();
        Camera.main.GetComponent<CameraZoom>().ReturnToPreviousScale();
        GameCanvasUI.GetComponent<GameCanvasController>().TextTargetSelection.gameObject.SetActive(true);
    }

    public void ProtectContextMenu()
    {
        HideContextMenu();
        // ProtectEvent carries no planet, so it is raised before Deselect, while SelectEvent
        // subscribers still hold the selected planet.
        gameController.ObjectController.ProtectPlanet();
        gameController.ObjectController.Deselect();
        gameController.SetStateAsPreparation();
        Camera.main.GetComponent<CameraCentering>().ReturnToPreviousPosition();
        Camera.main.GetComponent<CameraZoom>().ReturnToPreviousScale();
    }

    public void MoreUnitsContextMenu()
    {
        HideContextMenu();
        gameController.ObjectController.MoreUnitPlanet();
        gameController.ObjectController.Deselect();
        gameController.SetStateAsPreparation();
        Camera.main.GetComponent<CameraCentering>().ReturnToPreviousPosition();
        Camera.main.GetComponent<CameraZoom>().ReturnToPreviousScale();
    }

    #endregion

    /// <summary>
    /// Перевести игру в состояние расчета хода
    /// </summary>
    public void RunActionMenu()
    {
        // The speed canvas replaces the game canvas only while the turn is computed.
        gameController.SetStateAsAction();
        GameCanvasUI.enabled = false;
        GameSpeedCanvasUI.enabled = true;
    }

    /// <summary>
    /// Центрировать камеру к следующей планетке без состояния.
    /// </summary>
    public void CenteringCameraToPlanetWithoutState()
    {
        CameraCentering cameraCentering = CameraMain.GetComponent<CameraCentering>();
        // Cycles through the user's planets that have no state yet. It returns null once every
        // planet has one.
        cameraCentering.Target = gameController.ObjectController.GetNextUserPlanetWithoutState();
        cameraCentering.Centering(true);
    }

    /// <summary>
    /// Добавить уровень атаки.
    /// </summary>
    public void AddLevelToAttackMenu()
    {
        // Raises AddLevelToEvent; the two methods below do the same for the other level types.
        gameController.ObjectController.AddLevelTo(PlayerLevel.LevelType.Attack);
    }

    /// <summary>
    /// Добавить уровень защиты.
    /// </summary>
    public void AddLevelToProtectionMenu()
    {
        gameController.ObjectController.AddLevelTo(PlayerLevel.LevelType.Protection);
    }
    /// <summary>
    /// Добавить уровень производства юнитов.
    /// </summary>
    public void AddLevelToProductionMenu()
    {
        gameController.ObjectController.AddLevelTo(PlayerLevel.LevelType.Production);
    }

    public void RestartLevel()
    {
        // Reloads the current scene by its build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LoadStartMenu()
    {
        SceneManager.LoadScene("StartMenu");
    }

    public void ShowTextPanel()
    {
        base.Start();
        // Only starts the slide in; the caller must queue messages and call ShowNextMessage.
        // HideTextPanel undoes these changes once the panel has slid out.
        gameController.SetStateAsTextShowing();
        TextCanvasUI.enabled = true;
        TextCanvasUI.GetComponent<TextCanvasController>().ShowPanel();
        GameCanvasUI.enabled = false;
        GameSpeedCanvasUI.enabled = false;
        PauseButtonCanvasUI.enabled = false;
    }

    public void HideTextPanel()
    {
        TextCanvasUI.enabled = false;
        GameCanvasUI.enabled = true;
        gameController.SetStateAsPreparation();
        PauseButtonCanvasUI.enabled = true;
    }

    public void RunNextLevel()
    {
        // Scene "Level_7" gives 7, so 8 is stored as the current level. Any other text in the name
        // makes int.Parse throw.
        int currentLevel = int.Parse(SceneManager.GetActiveScene().name.Replace("Level_", string.Empty).Replace("level_", string.Empty));
        PlayerPrefs.SetInt(Globals.CURRENT_LEVEL, currentLevel + 1);
        Debug.Log(SceneManager.sceneCountInBuildSettings);
        Debug.Log(SceneManager.GetActiveScene().buildIndex);
        // From the last scene in the build (for example index 9 of 10) it goes back to scene 0.
        if (SceneManager.sceneCountInBuildSettings - 1 != SceneManager.GetActiveScene().buildIndex)
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        else
            SceneManager.LoadScene(0);
    }

    public void ShowPause()
    {
        base.Start();
        PauseCanvasUI.enabled = true;
        GameCanvasUI.enabled = false;
        gameController.Pause();
    }

    public void BackToGame()
    {
        base.Start();
        PauseCanvasUI.enabled = false;
        // During the Action state the speed canvas is shown instead, so the game canvas stays off.
        if (gameController.CurrentGameState != GameController.GameState.Action)
            GameCanvasUI.enabled = true;
        gameController.Resume();
    }

    public void ChangeWorldSpeed()
    {
        // Toggles between 1 and 2; any other speed becomes 1.
        gameController.SetWorldSpeed(gameController.CurrentWorldSpeed == 1 ? 2 : 1);
    }

    /// <summary>
    /// Обработка нажатия кнопки бонусной рекламы.
    /// </summary>
    /// <param name="isFriend">признак того, что бонусные уровни предоставляются союзнику</param>
    public void BonusLevels(Boolean isFriend)
    {
        _isFriend = isFriend;

        // After a purchase, the reward is granted at once through the same handler, as if the ad
        // had finished.
        if (PlayerPrefs.GetInt(Globals.IS_BUY, 0) == 1)
        {
            HandleShowResult(ShowResult.Finished);
        }
        else if (Advertisement.IsReady("rewardedVideo"))
        {
            // The result of the rewarded ad arrives in HandleShowResult.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            var TextAndIcons = new System.Collections.Generic.List<TextCanvasController.Message>();
            // No color or speaker is set, so this message is shown in white.
            TextAndIcons.Add(new TextCanvasController.Message()
            {
                Text = Lang.CurrentLanguage == Lang.Language.Ru
                    ? "Ошибка загрузки рекламы \nвы можете отключить рекламу и тогда будете получать бонусы мгновенно"
                    : "Error loading advertising \nyou can remove ads and then be able to receive bonuses instantly"
            });
            FindObjectOfType<GameCanvasController>().HideBonusLevelsButtons();
            FindObjectOfType<GameCanvasController>().UpdateButtonsAddLevel();

            var TextController = FindObjectOfType<TextCanvasController>();
            // The canvas is enabled directly rather than through ShowTextPanel, so the game state
            // is not changed here.
            TextController.GetComponent<Canvas>().enabled = true;
            TextController.TextAndIcons = TextAndIcons;
            TextController.ShowPanel();
            // Passing false skips the check for a settled panel, so the message appears while the
            // panel is still sliding in.
            TextController.ShowNextMessage(false);
        }
    }

    public void ShowBonusLevelsButtons()
    {
        FindObjectOfType<GameCanvasController>().ShowBonusLevelsButtons();
    }

    public void HideBonusLevelsButtons()
    {
        FindObjectOfType<GameCanvasController>().HideBonusLevelsButtons();
    }

    private void HandleShowResult(ShowResult result)
    {
        var TextAndIcons = new System.Collections.Generic.List<TextCanvasController.Message>();
        var TextController = FindObjectOfType<TextCanvasController>();
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                // Both lookups run whichever branch is taken; a level without an ally has no
                // friend's PlayerLevel.
                PlayerLevel player = FindObjectsOfType<PlayerLevel>().First(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User);
                PlayerLevel playerFriend = FindObjectsOfType<PlayerLevel>().FirstOrDefault(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend);

                if (_isFriend)
                {
                    // Five unspent points for the ally; this branch needs a level with an ally.
                    playerFriend.PointsNotSpent += 5;
                    TextAndIcons.Add(new TextCanvasController.Message() 
                    {
                        Text = Lang.CurrentLanguage == Lang.Language.Ru 
                            ? "5 бонусных умений союзнику!" 
                            : "5 bonus levels for alias!"
                    });
                }
                else
                {
                    player.PointsNotSpent += 5;
                    TextAndIcons.Add(new TextCanvasController.Message() 
                    {
                        Text = Lang.CurrentLanguage == Lang.Language.Ru
                            ? "5 бонусных умений!" 
                            : "5 bonus levels!"
                    });
                }

                break;
            // A skipped or failed ad grants nothing and shows the same error message as a missing
            // ad.
            case ShowResult.Skipped:
            case ShowResult.Failed:
                TextAndIcons.Add(new TextCanvasController.Message()
                {
                    Text = Lang.CurrentLanguage == Lang.Language.Ru
                        ? "Ошибка загрузки рекламы \nвы можете отключить рекламу и тогда будете получать бонусы мгновенно"
                        : "Error loading advertising \nyou can remove ads and then be able to receive bonuses instantly"
                });
                break;
        }
        // On every result the bonus buttons are hidden, the add-level buttons refreshed and the
        // single message queued and shown.
        FindObjectOfType<GameCanvasController>().HideBonusLevelsButtons();
        FindObjectOfType<GameCanvasController>().UpdateButtonsAddLevel();
        TextController.GetComponent<Canvas>().enabled = true;
        TextController.TextAndIcons = TextAndIcons;
        TextController.ShowPanel();
        TextController.ShowNextMessage(false);
    }
}
