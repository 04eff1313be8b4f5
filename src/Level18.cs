/*
 * Builds an allied level that ends when either the user or the friendly player owns no planet. On
 * its first preparation run it restarts the base setup, schedules the text canvas and supplies a
 * four-message dialogue. The player's saved name appears in the second message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level18 : LevelComponent
{
	public Level18()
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

		// Either count below 1 ends the game. For example, 3 user planets and 0 friendly ones
		// gives true.
		return uPlanetsCount < 1 || pPlanetsCount < 1;
	}

	// Run before defense of Level
	public override void DoOnRunPreparationActoin(int countRuns)
	{
		// Read on every call, but used only inside the first-run block below.
		var heroName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

		if (countRuns == 0)
		{
			// Calls the base start-up again, in addition to the call made from Start.
			base.Start();

			Invoke("ShowTextCanvas", 0.1f);

			var msgs = new List<TextCanvasController.Message>();
			// The embedded quotation marks are escaped inside both the Russian and English
			// literals.
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.GirlSprite,
				NameLeft = TextCanvasController.Message.IconNames.Леля,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Планетная система \"Бабочка\". До вторжения тут был культурный центр галактики..." : $"\"Butterfly\" planet system. Before invasion this was a sultural center of galaxy..."
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.HeroSprite,
				NameLeft = TextCanvasController.Message.IconNames.Яровит,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{heroName}, наши разведчики обнаружили что враги приходят через космический тунель, образовавшийся на окраине галактики" : $"{heroName}, our spies found that enemies are travelling through tunnel, which appeared at the edge of galaxy"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.HeroSprite,
				NameLeft = TextCanvasController.Message.IconNames.Яровит,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Сейчас ученые ищут способ, как его можно закрыть" : $"Now scientists are looking for a way to close the tunnel"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.FriendSprite,
				NameLeft = TextCanvasController.Message.IconNames.Гор,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Есть теория, что тунели как сами появляются, так сами и закрываются, надо только подождать..." : $"There is a theory that tunnels open by themselves, and then close by themselves"
			});
			// Assigns the whole list before ShowNextMessage is called, so that it has messages to
			// step through.
			textCanvasController.TextAndIcons = msgs;
			textCanvasController.ShowNextMessage();
		}
	}
}
