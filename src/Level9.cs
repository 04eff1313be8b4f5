/*
 * Ends the level in defeat when either the User or its ally PlayerFriend loses its last planet.
 * Dialogue is queued from the run-preparation hook at countRuns 0 and 3. The first message advises
 * a high Attack skill to break enemy defences. The later set states, in its text, how troops earn
 * experience: 1 per warrior for damaging enemy or helping allied planets, 10 per warrior for drone
 * kills, 100 per captured planet, and 1 per warrior of production overflow.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Level9 : LevelComponent
{ 
  
  // Use this for initialization
  protected override void Start ()
  {
    base.Start();
	}


  /// <summary>
  /// True enables the base check in IsGameOverByAlliesDestroyed, which reports defeat when no
  /// planet belongs to PlayerFriend.
  /// </summary>
  protected override bool IsHaveAlliesByStart()
  {
    return true;
  }

  /// <summary>
  /// The game is over when the User or PlayerFriend holds fewer than one tagged planet; the two
  /// counts come from separate scene searches.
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
      // Finds the controllers before textCanvasController is used below; the panel appears 0.1
      // seconds later through ShowTextCanvas.
      base.Start();
      Invoke("ShowTextCanvas", 0.1f);
      var messa = new List<TextCanvasController.Message>();
      messa.Add(
       new TextCanvasController.Message()
       {
         IconLeft = LevelImages.HeroSprite,
         NameLeft = TextCanvasController.Message.IconNames.Яровит,
         Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("Для преодоления защиты противника тебе нужен высокий уровень навыка \"Атака\"") :
         (string.Format("In order to defeat the defense of enemy, you need to have a high level of skill  \"Attack\""))
       }
       );
      textCanvasController.TextAndIcons = messa;
      textCanvasController.ShowNextMessage(false);
    }

    if(countRuns == 3)
    {
      // Unlike Level8, this branch repeats base.Start and shows the panel only through the delayed
      // ShowTextCanvas, not at once.
      base.Start();
      Invoke("ShowTextCanvas", 0.1f);
      var messa = new List<TextCanvasController.Message>();
      messa.Add(
       new TextCanvasController.Message()
       {
         IconLeft = LevelImages.GirlSprite,
         NameLeft = TextCanvasController.Message.IconNames.Леля,
         Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("{0}, тебе интересно, за что войска получают опыт, за который ты увеличиваешь навыки?", userName) :
         (string.Format("{0}, do you want to know why troops are getting the experience", userName))
       }
       );
      messa.Add(
     new TextCanvasController.Message()
     {
       IconLeft = LevelImages.GirlSprite,
       NameLeft = TextCanvasController.Message.IconNames.Леля,
       Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("1. За нанесение урона по вражеской планете или же за помощь союзной планете - 1 единица опыта за каждого воина") : "1. For defeating enemies planet or for helping allied planet - 1 unit of experience for each warrior"
     }
     );
      messa.Add(
     new TextCanvasController.Message()
     {
       IconLeft = LevelImages.GirlSprite,
       NameLeft = TextCanvasController.Message.IconNames.Леля,
       Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("2. За уничтожение вражеских юнитов защитными дронами - 10 единиц опыта за каждого воина") : "2. For defeating enemy units using protection drones - 10 units of experience for each warrior"
     }
     );
      messa.Add(
     new TextCanvasController.Message()
     {
       IconLeft = LevelImages.GirlSprite,
       NameLeft = TextCanvasController.Message.IconNames.Леля,
       Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("3. За захват планеты - 100 единиц опыта за планету") : "3. For capturing planets - 100 units of experience for one planet "
     }
     );
      messa.Add(
      new TextCanvasController.Message()
      {
        IconLeft = LevelImages.GirlSprite,
        NameLeft = TextCanvasController.Message.IconNames.Леля,
        Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("4. За перепроизводство воинов. \nпри производстве, если планета не может вместить больше воинов, то остаток переходит в опыт - 1 едицина опыта за каждого воина") : "4. For reproduction of warriors. \nduring production, if planet is not capable of fitting more warriors, then the rest will be moved  to experience - 1 unit for each warrior"
      }
      );
      // The list holds five messages in the order added; ShowNextMessage(false) is then called to
      // start playback.
      textCanvasController.TextAndIcons = messa;
      textCanvasController.ShowNextMessage(false);
    }

  }

}
