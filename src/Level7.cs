/*
 * On the first run preparation only, queues one hero message warning about blue-green nebula zones
 * that drain ships' energy and speed, in Russian or English by Lang.CurrentLanguage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level7 : LevelComponent
{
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
  /// Overrides without calling the base hook, so prepareCount is not advanced.
  /// </summary>
  public override void DoOnRunPreparationActoin(int countRuns)
  {
    string userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

    if (countRuns == 0)
    {
      // Finds textCanvasController before it is used below; ShowTextCanvas shows the panel 0.1
      // seconds later.
      base.Start();
      Invoke("ShowTextCanvas", 0.1f);
      var messa = new List<TextCanvasController.Message>();
      messa.Add(
       new TextCanvasController.Message()
       {
         IconLeft = LevelImages.HeroSprite,
         NameLeft = TextCanvasController.Message.IconNames.Яровит,
         Text = Lang.CurrentLanguage == Lang.Language.Ru ? string.Format("Обрати внимание на сине-зеленые туманности на карте. \nЭто особые зоны космоса, пролетая через которые, корабли теряют энергию и скорость") : "Pay attention to the blue-green foggy areas on map. \nThese are special zones, where space shuttles lose energies and speed while flying through them"
       }
       );
      textCanvasController.TextAndIcons = messa;
      textCanvasController.ShowNextMessage(false);
    }
  }
}
