/*
 * Sets up an allied level that is over once the user or the friendly player has no planet. On the
 * first preparation run it restarts the base setup, schedules the text canvas and queues a
 * five-message dialogue. That dialogue mixes the player's saved name, an enemy line and
 * instructions for the attack command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level2 : LevelComponent
{
	public Level2()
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
	/// Returns true for this level, overriding the base class.
	/// </summary>
	protected override bool IsHaveAlliesByStart()
	{
		return true;
	}

	public override bool IsGameOver()
	{
		var uPlanetsCount = GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User);
		var pPlanetsCount = GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend);

		// Either side owning zero planets ends the level. For example, user 2 and friend 0 gives
		// true.
		return uPlanetsCount < 1 || pPlanetsCount < 1;
	}

	// Run before defense of Level
	public override void DoOnRunPreparationActoin(int countRuns)
	{
		var heroName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

		// Only when countRuns is 0; every other value leaves the canvas untouched.
		if (countRuns == 0)
		{
			base.Start();

			Invoke("ShowTextCanvas", 0.1f);

			var msgs = new List<TextCanvasController.Message>();
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.FriendSprite,
				NameLeft = TextCanvasController.Message.IconNames.Гор,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{heroName}, помоги нам! Захватчики готовы уничтожить нашу планету!" : $"{heroName}, help us! Invaders are ready to destroy our planet!"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.RedEnemySprite,
				NameLeft = TextCanvasController.Message.IconNames.Кракас,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Слишком поздно, ваша планета - наша" : $"Too late, your planet is ours!"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.GirlSprite,
				NameLeft = TextCanvasController.Message.IconNames.Леля,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{heroName}, защити планету союзников. \nДля этого дай команду своим войскам полететь к голубой планете" : $"{heroName}, Protect the planet of allies. \nTo do that give command to troops to fly to blue planet"
			});
			// Sets IconRight to the attack sprite but leaves NameRight unset, so this message has
			// a right icon without a right name.
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.GirlSprite,
				NameLeft = TextCanvasController.Message.IconNames.Леля,
				IconRight = this.LevelImages.AttackSprite,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Выбери команду \"Атака\" и целью выбери планету союзников" : $"Select command \"Attack\" and as a target select the planet of alias\u00A0"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.GirlSprite,
				NameLeft = TextCanvasController.Message.IconNames.Леля,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Уровень будет проигран, если союзники будут уничтожены" : $"Mission will not be completed if alias will be destroyed"
			});
			// The list replaces TextAndIcons before ShowNextMessage starts it, and the delayed
			// ShowTextCanvas call runs after both.
			textCanvasController.TextAndIcons = msgs;
			textCanvasController.ShowNextMessage();
		}
	}
}
