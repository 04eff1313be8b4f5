/*
 * Sets up an allied level that ends once the user or the friendly player holds no planet. On the
 * first preparation run it restarts the base setup, schedules the text canvas and queues a
 * seven-message dialogue. In it, two enemy speakers alternate before a closing warning that
 * addresses the player by their saved name. Every text is picked per message: Russian when the
 * current language is Ru, English for any other language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level16 : LevelComponent
{
	public Level16()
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
	/// Always true for this level, overriding the base class.
	/// </summary>
	protected override bool IsHaveAlliesByStart()
	{
		return true;
	}

	public override bool IsGameOver()
	{
		// Counts the user's planets. Every planet must have a MyGameObject, since the GetComponent
		// result is dereferenced without a check.
		var uPlanetsCount = GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User);
		var pPlanetsCount = GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend);

		// Returns true when either count is zero. For example, 5 user planets and 0 friendly ones
		// ends the game.
		return uPlanetsCount < 1 || pPlanetsCount < 1;
	}

	// Run before defense of Level
	public override void DoOnRunPreparationActoin(int countRuns)
	{
		var heroName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

		// Any countRuns other than 0 skips the whole block, so the dialogue appears on the first
		// run only.
		if (countRuns == 0)
		{
			base.Start();

			// The delayed call fires 0.1 seconds later, after the list below has been assigned and
			// the first message requested.
			Invoke("ShowTextCanvas", 0.1f);

			// Messages alternate between the violet and red enemy sprites, and the last one
			// switches to the girl sprite.
			var msgs = new List<TextCanvasController.Message>();
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.VioletEnemySprite,
				NameLeft = TextCanvasController.Message.IconNames.Гыргыр,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Гр-гр р-р-р-р гыр" : $"Gyr-gyr r-rr-r ror"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.RedEnemySprite,
				NameLeft = TextCanvasController.Message.IconNames.Кракас,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Что ты сказал? Нет более верного пути управления армией чем тщательно проработанный план с 10 подписями!" : $"What did you say? There is no better way to lead troops other than developing a detailed plan, which would be appoved by 10 signatures"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.VioletEnemySprite,
				NameLeft = TextCanvasController.Message.IconNames.Гыргыр,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Р-р-р-р-р гыр-гыр" : $"R-r-r-r-r ror gr"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.RedEnemySprite,
				NameLeft = TextCanvasController.Message.IconNames.Кракас,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Да, это бюрократия, но нет другого верного пути, путь моих предков это показывает" : $"Yes, it is a bureaucracy, but there is no other better way, my ancestors experience approves that"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.VioletEnemySprite,
				NameLeft = TextCanvasController.Message.IconNames.Гыргыр,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Гыр-гыр гр-гр-гр р-р-р" : $"Ror-ror r-r-r-r gyr-gyr-gyr"
			});
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.RedEnemySprite,
				NameLeft = TextCanvasController.Message.IconNames.Кракас,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Наблюдай как я буду уничтожать людишек и не вмешивайся!" : $"Watch how I will be killing people, and don't disturb me!"
			});
			// Combines the saved player name with the name Lang.GetNameFromIconNames returns for
			// an icon name, in both languages.
			msgs.Add(new TextCanvasController.Message()
			{
				IconLeft = this.LevelImages.GirlSprite,
				NameLeft = TextCanvasController.Message.IconNames.Леля,
				Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{heroName}, {Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Гыргыр)} - молодой для своей расы, но очень хитрый полководец. \nБудь с ним поосторожней" : $"{heroName}, {Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Гыргыр)} - among his race a young, but tricky leader. \nBe careful with him"
			});
			textCanvasController.TextAndIcons = msgs;
			textCanvasController.ShowNextMessage();
		}
	}
}
