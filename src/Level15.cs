/*
 * Defines a level that overrides neither the ally flag nor the game-over test, so both come from
 * LevelComponent. On the first preparation run it restarts the base setup, schedules the text
 * canvas and queues a three-message exchange between two enemy speakers and the hero.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level15 : LevelComponent
{
	public Level15()
	{
	}

	protected override void Start()
	{
		base.Start();
	}

	// Update is called once per frame
	private void Update()
	{
	}

	// Run before defense of Level
	public override void DoOnRunPreparationActoin(int countRuns)
	{
		var heroName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

		if (countRuns == 0)
		{
			// Runs the base start-up a second time, since Start above has already called it once.
			base.Start();

			Invoke("ShowTextCanvas", 0.1f);

			var msgs = new List<TextCanvasController.Message>();
			// The text inserts the name that Lang.GetNameFromIconNames returns for a different
			// icon name than this message's own speaker.
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.RedEnemySprite,
				NameLeft = TextCanvasController.Message.IconNames.Кракас,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Ючильчи)}, когда будем править этой галактикой, обещаю, твои воины получат по заслугам" : $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Ючильчи)}, when we will rule this galaxy, I promise, your warriors will get their just deserts"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.OrangeEnemySprite,
				NameLeft = TextCanvasController.Message.IconNames.Ючильчи,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Моя только нужны планеты..." : $"My only need planets"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.HeroSprite,
				NameLeft = TextCanvasController.Message.IconNames.Яровит,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Эй вы! Мы изгоним вас с наших земель и уничтожим ваши войска!" : $"Hey, you! We will expel you from our land and destroy your troops!"
			});
			// The list is handed over in the order it was built, then ShowNextMessage starts it.
			textCanvasController.TextAndIcons = msgs;
			textCanvasController.ShowNextMessage();
		}
	}
}
