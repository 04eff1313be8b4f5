/*
 * Base for per-level behaviour. It locates the shared TextCanvasController, GameController and
 * LevelImages, decides win and loss from who owns objects tagged Planet, and exposes run and
 * preparation hooks that subclasses override to queue dialogue. Subclasses call Start again before
 * using textCanvasController. ShowTextCanvas, reached through Invoke, also reruns Start before
 * opening the text panel.
 */
using UnityEngine;
using Analytics = UnityEngine.Analytics.Analytics;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

public class LevelComponent : MonoBehaviour
{
  protected TextCanvasController textCanvasController;
  protected GameController gameController;
  protected int runCount;
  protected int prepareCount;
  public LevelImages LevelImages;

  // Use this for initialization
  protected virtual void Start()
  {
    // gameController stays null only until a lookup finds a GameController, so this marks the
    // first call.
    bool isFirstStart = gameController == null;
    if (textCanvasController == null)
    {
      textCanvasController = FindObjectOfType<TextCanvasController>();
    }

    if (gameController == null)
    {
      gameController = FindObjectOfType<GameController>();
    }

    // LevelImages is looked up on every call, replacing whatever the inspector assigned.
    LevelImages = FindObjectOfType<LevelImages>();
    // Only the first call sends this event, not the repeats from subclasses and ShowTextCanvas.
    if (!isFirstStart)
      return;
    Analytics.CustomEvent("Load Level", new Dictionary<string, object>()
      {
        { "Level", SceneManager.GetActiveScene().name },
        { "UserName", PlayerPrefs.GetString(Globals.USER_NAME) }
      }
      );
  }

  // Update is called once per frame
  void Update()
  {

  }

  public virtual bool IsWin()
  {
    // Counts planets whose team differs from the User's team and that are not neutral, so allied
    // and neutral planets do not block a win.
    var enemyPlanets = GetAllPlanets()
      .Where(x => Globals.GetTeamByPlayer(x.GetComponent<MyGameObject>().Player) != Globals.GetTeamByPlayer(Globals.Player.User) 
        && x.GetComponent<MyGameObject>().Player != Globals.Player.PlayerNeutral).ToList();

    return enemyPlanets.Count() < 1;
  }

  public virtual bool IsGameOver()
  {
    return GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User) < 1;
  }

  protected virtual bool IsHaveAlliesByStart()
  {
    return false;
  }

  public virtual bool IsGameOverByAlliesDestroyed()
  {
    // Levels without starting allies never lose this way.
    return IsHaveAlliesByStart() ? GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend) < 1 : false;
  }

  public virtual void DoOnRunActoin(int countRuns)
  {
    // Level6 reads this counter to time its second message.
    runCount++;
  }

  public virtual void DoOnRunPreparationActoin(int prepareRuns)
  {
    prepareCount++;
  }

  protected List<GameObject> GetAllPlanets()
  {
    return GameObject.FindGameObjectsWithTag("Planet").ToList();
  }


  protected void ShowTextCanvas()
  {
    this.Start();
    gameController.UiController.ShowTextPanel();
  }
}
