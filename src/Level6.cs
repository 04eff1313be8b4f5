/*
 * Queues this level's dialogue from the run-preparation hook. On the first preparation, the hero
 * describes the enemy commander's habit of keeping one strategy, and the commander replies. When
 * the inherited runCount equals 1, a one-time warning about drifting droids is shown. Both
 * branches fill a Message list, assign it to textCanvasController and start playback, choosing
 * Russian or English text by Lang.CurrentLanguage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level6 : LevelComponent
{

  /// <summary>
  /// Set after the droid warning is queued, so the runCount check cannot queue it a second time.
  /// </summary>
  private bool isShowedSecondMessage = false;
  // Use this for initialization
  protected override void Start()
  {
    base.Start();
  }

  // Update is called once per frame
  void Update()
  {

  }

  public override void DoOnRunPreparationActoin(int countRuns)
  {
    string userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

    if (countRuns == 0)
    {
      // Ensures textCanvasController and gameController are found before use in this call;
      // ShowTextCanvas then shows the panel 0.1 seconds later.
      base.Start();
      Invoke("ShowTextCanvas", 0.1f);
      var messa = new List<TextCanvasController.Message>();
      messa.Add(
       new TextCanvasController.Message()
       {
         IconLeft = LevelImages.HeroSprite,
         NameLeft = TextCanvasController.Message.IconNames.Яровит,
         Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("{0} считает себя дальновидным полководцем, но таковым не является. Он имеет привычку придерживаться одной стратегии во время всего боя \nнаблюдай за его поведением и ты сможешь найти закономерности", Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Кракас)) :
         (string.Format("{0} considers himself as a captain with great vision, though he is not. He has a habit to use the same strategy during the whole battle \nobserve his behavior and you will notice similar patterns", Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Кракас)))
       }
       );
      messa.Add(
     new TextCanvasController.Message()
     {
       IconLeft = LevelImages.RedEnemySprite,
       NameLeft = TextCanvasController.Message.IconNames.Кракас,
       Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("Сейчас увидишь на что способна армия под моим командованием!") : "Now you will see what troops under my command are capable of!"
     }
     );
      textCanvasController.TextAndIcons = messa;
      textCanvasController.ShowNextMessage(false);
    }

    // This reads the runCount field, which LevelComponent advances in DoOnRunActoin, rather than
    // the countRuns parameter. Being a separate if, it can run in the same call as the first
    // branch, and its list then replaces the intro list.
    if(runCount == 1 && !isShowedSecondMessage)
    {
      // The panel is shown at once and again through the delayed ShowTextCanvas, which also
      // repeats the Start lookups.
      gameController.UiController.ShowTextPanel();
      Invoke("ShowTextCanvas", 0.1f);
      var messa = new List<TextCanvasController.Message>();
      messa.Add(
       new TextCanvasController.Message()
       {
         IconLeft = LevelImages.HeroSprite,
         NameLeft = TextCanvasController.Message.IconNames.Яровит,
         Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("{0}, обрати внимание на дроиды в центре карты. Иногда случается так, что дроид отделяется от планеты и сам летает в космосе. \nЕго программа сбивается и он стреляет во все движущиеся объекты.", userName) :
         (string.Format("{0}, pay attention on droids located in the middle of map. Sometimes, droids might separate from planet and fly in space by itself. \nIts operating systems might have glitches and it starts shooting on all moving objects.", userName))
       }
       );
      messa.Add(
     new TextCanvasController.Message()
     {
       IconLeft = LevelImages.HeroSprite,
       NameLeft = TextCanvasController.Message.IconNames.Яровит,
       Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("Будь осторожнее") : "Be careful"
     }
     );
      textCanvasController.TextAndIcons = messa;
      textCanvasController.ShowNextMessage(false);
      isShowedSecondMessage = true;
    }
  }
}
