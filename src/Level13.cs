/*
 * Sets up a level in which the player fights alongside a friendly side and the level ends as soon
 * as either side holds no planet. On the first preparation run it runs the base start-up again,
 * schedules the text canvas to open and hands it a three-message dialogue. Each message picks
 * Russian or English text on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level13 : LevelComponent
{
	public Level13()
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
	/// Returns true unconditionally, replacing the base class's answer for this level.
	/// </summary>
	protected override bool IsHaveAlliesByStart()
	{
		return true;
	}

	public override bool IsGameOver()
	{
		// Each planet must carry a MyGameObject component, because the result of GetComponent is
		// read directly. The planets are enumerated once per count.
		var uPlanetsCount = GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User);
		var pPlanetsCount = GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend);

		// True when the user or the friendly player owns zero planets. For example, 4 user planets
		// and 0 friendly planets gives true.
		return uPlanetsCount < 1 || pPlanetsCount < 1;
	}

	// Run before defense of Level
	public override void DoOnRunPreparationActoin(int countRuns)
	{
		var heroName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

		// Only the first run (countRuns of 0) builds the dialogue; later runs read the name and
		// return.
		if (countRuns == 0)
		{
			base.Start();

			Invoke("ShowTextCanvas", 0.1f);

			var msgs = new List<TextCanvasController.Message>();
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.FriendSprite,
				NameLeft = TextCanvasController.Message.IconNames.Гор,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Эта гиганская планета - ресурсный центр противников \nзахватим ее и ослабим их армию" : $"It is a giant planet - the center of reources of invaders \nlet's attack it and weaken their army"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.HeroSprite,
				NameLeft = TextCanvasController.Message.IconNames.Яровит,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{heroName}, наши войска в отличном расположении духа, они предвкушают переломный момент в этой войне" : $"{heroName}, our troops are in good shape, they are awaiting for the win of the war"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.HeroSprite,
				NameLeft = TextCanvasController.Message.IconNames.Яровит,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Ты получаешь 3 бонусных уровня, распредели очки умений с умом" : $"You get 3 bonus levels, ensure to divide socres wisely"
			});
			textCanvasController.TextAndIcons = msgs;
			textCanvasController.ShowNextMessage();
		}
	}
}
