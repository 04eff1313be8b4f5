/*
 * Configures an allied level that is over once the user or the friendly player has no planets
 * left. Its first preparation run restarts the base setup, schedules the text canvas and passes it
 * a five-message exchange. The last message shows two speakers at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level17 : LevelComponent
{
	public Level17()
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

	/// <summary>
	/// Returns true regardless of state.
	/// </summary>
	protected override bool IsHaveAlliesByStart()
	{
		return true;
	}

	public override bool IsGameOver()
	{
		var uPlanetsCount = GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User);
		var pPlanetsCount = GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend);

		// For example, 0 user planets and 3 friendly planets gives true, because either side
		// reaching zero is enough.
		return uPlanetsCount < 1 || pPlanetsCount < 1;
	}

	// Run before defense of Level
	public override void DoOnRunPreparationActoin(int countRuns)
	{
		var heroName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

		// A countRuns of 0 is the only value that shows the dialogue.
		if (countRuns == 0)
		{
			base.Start();

			// ShowTextCanvas is looked up by name and called 0.1 seconds later, after the list
			// below is in place.
			Invoke("ShowTextCanvas", 0.1f);

			var msgs = new List<TextCanvasController.Message>();
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.FriendSprite,
				NameLeft = TextCanvasController.Message.IconNames.Гор,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Леля)}, у тебя очень красивые глаза..." : $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Леля)}, your eyes are beautiful..."
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.GirlSprite,
				NameLeft = TextCanvasController.Message.IconNames.Леля,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"(краснея) \nСпасибо, а где ты научился так хорошо командовать?" : $"(blushing) \nThank you, so how did you become such a great leader?"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.FriendSprite,
				NameLeft = TextCanvasController.Message.IconNames.Гор,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Да это не так важно, давай слетаем сегодня куда-нибудь?" : $"It is not that important, let's fly somewhere today?"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.HeroSprite,
				NameLeft = TextCanvasController.Message.IconNames.Яровит,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Эй, голубки, радио отключите!" : $"Hey, lovers, turn off the radio!\u00A0"
			});
			// The closing message fills both sides, left and right icon and name, and uses the
			// same text in both languages.
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.FriendSprite,
				NameLeft = TextCanvasController.Message.IconNames.Гор,
				IconRight = this.LevelImages.GirlSprite,
				NameRight = TextCanvasController.Message.IconNames.Леля,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"..." : $"..."
			});
			textCanvasController.TextAndIcons = msgs;
			textCanvasController.ShowNextMessage();
		}
	}
}
