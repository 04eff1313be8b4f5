/*
 * Creates an allied level that finishes as soon as the user or the friendly player holds no
 * planet. The first preparation run restarts the base setup, schedules the text canvas and gives
 * it a three-message exchange. Two of those messages insert a name from Lang.GetNameFromIconNames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level19 : LevelComponent
{
	public Level19()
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

		// True if either side's planet count is zero. For example, 1 user planet and 0 friendly
		// planets gives true.
		return uPlanetsCount < 1 || pPlanetsCount < 1;
	}

	// Run before defense of Level
	public override void DoOnRunPreparationActoin(int countRuns)
	{
		var heroName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

		if (countRuns == 0)
		{
			// A repeat of the base start-up already run from Start.
			base.Start();

			Invoke("ShowTextCanvas", 0.1f);

			var msgs = new List<TextCanvasController.Message>();
			// The text starts with the name that Lang.GetNameFromIconNames returns for an icon
			// name, in either language.
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.FriendSprite,
				NameLeft = TextCanvasController.Message.IconNames.Гор,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Леля)}, будешь моей женой?" : $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Леля)}, will you marry me?"
			});
			// "\n" splits the text onto a second line in both languages.
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.GirlSprite,
				NameLeft = TextCanvasController.Message.IconNames.Леля,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Гор)}, это так неожиданно... \n да! я согласна!" : $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Гор)}, it is so surprising…\n, yes, I do!"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.HeroSprite,
				NameLeft = TextCanvasController.Message.IconNames.Яровит,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Молодцы, поздравляю! Как командир - даю возможность уйти в отставку после того как очистим скопление планет \"Сердце\"" : $"Awesome, congratulations! As you captain, I am allowing to resign after we solve the issue with \"Heart\" planets congestion"
			});
			// The list order is the order the messages are queued in, and ShowNextMessage begins
			// with the first.
			textCanvasController.TextAndIcons = msgs;
			textCanvasController.ShowNextMessage();
		}
	}
}
