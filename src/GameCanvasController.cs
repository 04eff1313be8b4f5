/*
 * Start writes the target-selection prompt and finds the user's PlayerLevel once; First throws if
 * no PlayerLevel belongs to User. After that, each frame shows the add-level buttons only while
 * the user has unspent points, and shows the count from
 * ObjectController.GetCountUserPlanetsWithoutState(false).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Стандартная панель: подсказка выбора цели, кнопки умений и бонусов, число планет без приказа.
/// </summary>
public class GameCanvasController : MyMonoBehaviour
{
    public Text TextTargetSelection;
    public Text TextCountPlanetsWithoutState;
    public GameObject ButtonsAddLevel;
    public GameObject ButtonBonusLevels;
    public GameObject ButtonBonusLevelsFriend;

    private PlayerLevel userLevel;

    void Start()
    {
        TextTargetSelection.text = Lang.TargetSelection;
        userLevel = FindObjectsOfType<PlayerLevel>().First(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User);
        base.Start();
    }

    void Update()
    {
        // очки умений появляются и тратятся во время игры
        UpdateButtonsAddLevel();
        TextCountPlanetsWithoutState.text = gameController.ObjectController.GetCountUserPlanetsWithoutState(false).ToString();
    }

    public void UpdateButtonsAddLevel()
    {
        ButtonsAddLevel.SetActive(userLevel.PointsNotSpent > 0);
    }

    /// <summary>
    /// The two bonus buttons are always shown and hidden together.
    /// </summary>
    public void ShowBonusLevelsButtons()
    {
        ButtonBonusLevels.SetActive(true);
        ButtonBonusLevelsFriend.SetActive(true);
    }

    public void HideBonusLevelsButtons()
    {
        ButtonBonusLevels.SetActive(false);
        ButtonBonusLevelsFriend.SetActive(false);
    }
}
