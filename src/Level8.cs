/*
 * Sets up a level fought beside an ally that must keep at least one planet. The run-preparation
 * hook queues dialogue when countRuns is 0 and when it is 3. The first set explains the stakes and
 * the ally rule. The later set explains the planet-with-arrow button, which brings a planet still
 * waiting for orders to the screen centre, illustrated with the PlanetWithRow sprite. Each branch
 * fills a Message list, assigns it to textCanvasController and starts playback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Level8 : LevelComponent
{ 
  /// <summary>
  /// Inspector-assigned sprite shown as the right-hand icon in all three countRuns 3 messages.
  /// </summary>
  public Sprite PlanetWithRow;

  // Use this for initialization
  protected override void Start ()
  {
    base.Start();
	}

  /// <summary>
  /// Returning true makes LevelComponent.IsGameOverByAlliesDestroyed check PlayerFriend planets and
  /// report defeat once the ally has none.
  /// </summary>
  protected override bool IsHaveAlliesByStart()
  {
    return true;
  }

  /// <summary>
  /// Extends the base loss rule so the game is over when either the User or PlayerFriend owns no
  /// tagged planet. For example, User 3 and PlayerFriend 0 gives true. The planet list is searched
  /// twice.
  /// </summary>
  public override bool IsGameOver()
  {
    return GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User) < 1 ||
      GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend) < 1;
  }

  // Update is called once per frame
  void Update ()
  {
  
	}

  public override void DoOnRunPreparationActoin(int countRuns)
  {
    string userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");
    if (countRuns == 0)
    {
      // Ensures the controllers are found before textCanvasController is used here.
      base.Start();
      Invoke("ShowTextCanvas", 0.1f);
      var messa = new List<TextCanvasController.Message>();
      messa.Add(
       new TextCanvasController.Message()
       {
         IconLeft = LevelImages.FriendSprite,
         NameLeft = TextCanvasController.Message.IconNames.Гор,
         Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("Наши войска терпят поражение в другой части галактики, если не укрепимся тут, наша раса обречена") : 
         (string.Format("Our troops are suffering defeat on the other side of galaxy, if we will not fortify our position here, we will face the downfall of our race"))
       }
       );
      messa.Add(
     new TextCanvasController.Message()
     {
       IconLeft = LevelImages.GirlSprite,
       NameLeft = TextCanvasController.Message.IconNames.Леля,
       Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("У союзников должна остаться как минимум одна планета") : "Our alias must have at least one planet"
     }
     );
      textCanvasController.TextAndIcons = messa;
      textCanvasController.ShowNextMessage(false);
    }

    if( countRuns == 3)
    {
      // This branch does not call base.Start, so it relies on controllers found by an earlier
      // Start. The panel is shown now and again by ShowTextCanvas 0.1 seconds later.
      gameController.UiController.ShowTextPanel();
      Invoke("ShowTextCanvas", 0.1f);
      var messa = new List<TextCanvasController.Message>();
      messa.Add(
       new TextCanvasController.Message()
       {
         IconLeft = LevelImages.GirlSprite,
         IconRight = PlanetWithRow,
         NameLeft = TextCanvasController.Message.IconNames.Леля,
         Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("{0}, а ты заметил в левом углу над красной кнопкой иконку планеты со стрелкой?", userName) :
         (string.Format("{0}, did you notice above the red button on a left-side corner, there is an icon of planet with arrow?", userName))
       }
       );
      messa.Add(
     new TextCanvasController.Message()
     {
       IconLeft = LevelImages.GirlSprite,
       IconRight = PlanetWithRow,
       NameLeft = TextCanvasController.Message.IconNames.Леля,
       Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("В центре планеты отображается число планет, которым ты еще не дал указания") : "In the middle of planet you should see the number of planets which were not assigned tasks"
     }
     );
      messa.Add(
     new TextCanvasController.Message()
     {
       IconRight = PlanetWithRow,
       IconLeft = LevelImages.GirlSprite,
       NameLeft = TextCanvasController.Message.IconNames.Леля,
       Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("При нажатии на эту кнопку, одна из тех самых планет, что ожидает приказа, перенесется в центр экрана, чтобы тебе было проще ее найти") : "When pressing on this button, one of the planets with no assigned tasks will move in middle of screen, so that you can easily find it"
     }
     );
      textCanvasController.TextAndIcons = messa;
      textCanvasController.ShowNextMessage(false);
    }

  }

}
