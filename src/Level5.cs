/*
 * Drives this level's dialogue from the run-preparation hook. On the first preparation it
 * introduces the enemy commander. On a later preparation, once the User's PlayerLevel rises above
 * 1, it explains the skill-increase buttons. Each branch builds a list of
 * TextCanvasController.Message entries, hands it to textCanvasController and starts playback, with
 * the text picked by Lang.CurrentLanguage. The skill explanation is guarded by
 * isShowTextForExperience, so it appears at most once per component instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Level5 : LevelComponent
{
  /// <summary>
  /// Set when the skill explanation is queued, so the else-if branch does not run again on later
  /// preparations while the level stays above 1.
  /// </summary>
  private bool isShowTextForExperience = false;

  // Use this for initialization
  protected override void Start()
  {
    base.Start();
  }

  // Update is called once per frame
  void Update()
  {

  }

  /// <summary>
  /// Overrides the base hook without calling it, so prepareCount in LevelComponent is not advanced
  /// here.
  /// </summary>
  public override void DoOnRunPreparationActoin(int countRuns)
  {
    // Falls back to a fixed default name when none has been saved; only the skill messages insert
    // it.
    string userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

    if (countRuns == 0)
    {
      // Runs the base lookups now, because textCanvasController is used below in this same call.
      base.Start();
      // ShowTextCanvas repeats the lookups and shows the panel 0.1 seconds later.
      Invoke("ShowTextCanvas", 0.1f);
      var messa = new List<TextCanvasController.Message>();
      messa.Add(
        new TextCanvasController.Message()
        {
          IconLeft = LevelImages.OrangeEnemySprite,
          NameLeft = TextCanvasController.Message.IconNames.Ючильчи,
          Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("Моя защитить моя новая планета") : "Me protect my new planet"
        }
        );
      messa.Add(
       new TextCanvasController.Message()
       {
         IconLeft = LevelImages.HeroSprite,
         NameLeft = TextCanvasController.Message.IconNames.Яровит,
         Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("{0} довольно глупый полководец, как правило, действует необдумано и случайно выбирая решения", Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Ючильчи)) : (string.Format("{0} pretty much is a silly captain, usually operates without too much thinking, making decisions randomly", Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Ючильчи)))
       }
       );
      textCanvasController.TextAndIcons = messa;
      textCanvasController.ShowNextMessage(false);
    }
    else if(!isShowTextForExperience && FindObjectsOfType<PlayerLevel>().First(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User).Level > 1)
    {
      // The condition above is checked only when countRuns is not 0. First throws if no
      // PlayerLevel belongs to the User. A Level of 2 or more is needed: Level 1 skips this branch
      // and Level 2 shows the four skill messages.
      isShowTextForExperience = true;
      // Unlike the first branch, the panel is shown at once, with no delayed ShowTextCanvas call.
      gameController.UiController.ShowTextPanel();
      var messa = new List<TextCanvasController.Message>();
      messa.Add(
       new TextCanvasController.Message()
       {
         IconLeft = LevelImages.GirlSprite,
         IconRight = LevelImages.ExperiencePlusSprite,
         NameLeft = TextCanvasController.Message.IconNames.Леля,
         Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("{0}, обрати внимание на подвижные плюсы в верху экрана \n это кнопки увеличения навыков", userName) : string.Format("{0} pay attention to moving the pros at the top of the screen \nThis button is to increase skills", userName)
       }
       );
      messa.Add(
    new TextCanvasController.Message()
    {
      IconLeft = LevelImages.GirlSprite,
      NameLeft = TextCanvasController.Message.IconNames.Леля,
      Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("Увеличивая Атаку, ты увеличиваешь скорость передвижения войск \nчто позволяет обойтись меньшими потерями при захвате планеты с защитными дронами") : string.Format("Increasing Attack, you increase the speed of movement of troops \nthat allows you to manage smaller losses in the capture of the planet with a protective drones")
    }
    );
      messa.Add(
    new TextCanvasController.Message()
    {
      IconLeft = LevelImages.GirlSprite,
      NameLeft = TextCanvasController.Message.IconNames.Леля,
      Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("Увеличивая Защиту, ты увеличиваешь скорость вращения и скорость атаки защитных дронов") : "Increasing Protection, you increase the speed of rotation and the speed of the attack defense drones"
    }
    );
      messa.Add(
      new TextCanvasController.Message()
      {
        IconLeft = LevelImages.GirlSprite,
        NameLeft = TextCanvasController.Message.IconNames.Леля,
        Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("Увеличивая Производство, ты увеличиваешь максимальную вместительность планет и скорость обучения новых воинов") : "Increasing Production, you increase the maximum capacity of the planets and speed training of new soldiers"
      }
      );


      textCanvasController.TextAndIcons = messa;
      textCanvasController.ShowNextMessage(false);
    }
  }
}
