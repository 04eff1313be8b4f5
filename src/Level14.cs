/*
 * Defines a level shared with an allied player that ends once either the user or the ally owns no
 * planet. Its first preparation run restarts the base setup, schedules the text canvas and fills
 * it with a four-message exchange. Each message is in Russian when that is the current language
 * and in English otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level14 : LevelComponent
{
	public Level14()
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

	protected override bool IsHaveAlliesByStart()
	{
		return true;
	}

	public override bool IsGameOver()
	{
		var uPlanetsCount = GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User);
		var pPlanetsCount = GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend);

		// A count of zero on either side ends the game. For example, 2 user planets and 0 ally
		// planets gives true, and 1 and 1 gives false.
		return uPlanetsCount < 1 || pPlanetsCount < 1;
	}

	// Run before defense of Level
	public override void DoOnRunPreparationActoin(int countRuns)
	{
		// Falls back to the built-in default when no name has been saved under Globals.USER_NAME.
		// The same default is used whichever language is active.
		var heroName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

		if (countRuns == 0)
		{
			base.Start();

			// Invoke calls ShowTextCanvas on this component by name after 0.1 seconds, so the list
			// assignment and ShowNextMessage below run before it.
			Invoke("ShowTextCanvas", 0.1f);

			var msgs = new List<TextCanvasController.Message>();
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.OrangeEnemySprite,
				NameLeft = TextCanvasController.Message.IconNames.Ючильчи,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Снова вы? Оставьте моя планеты в покое! Они моя!" : $"Again you? Leave my planet alone! They mine!"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.HeroSprite,
				NameLeft = TextCanvasController.Message.IconNames.Яровит,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{heroName}, а ты задумывался, почему у адикальцев такой глупый военочальник?" : $"{heroName}, did you think why adilkalets have such a silly captain?"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.HeroSprite,
				NameLeft = TextCanvasController.Message.IconNames.Яровит,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Ходят слухи, что он получил возможность командовать наступлением только благодаря его жене" : $"There are rumors that he got a chance to lead incursion owing to his wife"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.HeroSprite,
				NameLeft = TextCanvasController.Message.IconNames.Яровит,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Её связям с первым руководителем" : $"Her relationship with first captain"
			});
			textCanvasController.TextAndIcons = msgs;
			textCanvasController.ShowNextMessage();
		}
	}
}
