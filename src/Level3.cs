/*
 * Sets up the third level: the game is over once the user owns no planet, and the first run
 * rebuilds the level and plays a four-message briefing. The briefing is about planet size and
 * setting protection before attacking. The briefing is built in Russian or English and handed to
 * the shared text canvas, which is opened shortly after.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


public class Level3: LevelComponent
{
	protected override void Start()
	{
        base.Start();
    }
	
	void Update()
	{
    }

    public override bool IsGameOver()
    {
        return GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User) < 1;
    }
    public override void DoOnRunPreparationActoin(int countRuns)
    {
        var userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");
        // Only the first run (countRuns of zero) rebuilds the level through Start and shows the
        // briefing; any later run does nothing here.
        if (countRuns == 0)
        {
            Start();
          


            // ShowTextCanvas is looked up by name and runs 0.1 seconds later, so the messages
            // assigned further down in this same call are already in place by then.
            Invoke("ShowTextCanvas", 0.1f);


            // Each message takes its Russian or English text from Lang.CurrentLanguage at the
            // moment it is built, so changing the language afterwards leaves these texts as they
            // are.
            var messages = new List<TextCanvasController.Message>();

            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.RedEnemySprite,
                NameLeft = TextCanvasController.Message.IconNames.Кракас,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"У-у-у еще одна планетка" : $"Wohoo, another planet!"
            });

            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"У захватчиков преимущество в размере планеты. \nЧем больше планета - тем больше на ней может разместиться войск." : $"Invaders are privileged in terms of planet size. \nThe bigger the planet - the more troops can be allocated on it.\u00A0"
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,

                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Воспользуйся тактической хитростью: сперва установи защиту для планеты, а потом атакуй" : $"Use a tactical trick: first set a protection for the planet, and then attack"
            });
            // The last message also sets IconRight to the protection sprite, which its text points
            // the player to as the icon on the right.
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.GirlSprite,
                NameLeft = TextCanvasController.Message.IconNames.Леля,
                IconRight = LevelImages.ProtectionSprite,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Напоминаю, что команда защиты имеет такой же вид, как иконка справа" : $"Reminder, the protecting team has the same look as the icon on right"
            });
            textCanvasController.TextAndIcons = messages;
            textCanvasController.ShowNextMessage(false);
       }
    }
}
