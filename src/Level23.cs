/*
 * Drives a level with an ally on the user's side, ending it when the user or the friend has no
 * planet left. On the first preparation call it reruns Start, schedules ShowTextCanvas after 0.1
 * seconds, and queues a four-line dialogue spoken by three characters in textCanvasController. No
 * other call count changes anything.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


public class Level23: LevelComponent
{
	protected override void Start()
	{
		base.Start();
	}
	
	void Update()
	{
	}
    bool isShowingSecondMsg;

    protected override bool IsHaveAlliesByStart()
    {
        return true;
    }

    /// <summary>
    /// True as soon as one of the two sides owns zero planets. For example, friend 0 and user 5
    /// gives true, and so does user 0 and friend 5.
    /// </summary>
    public override bool IsGameOver()
    {
       return GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User) < 1
            || GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend) < 1;
    }

    public override void DoOnRunPreparationActoin(int countRuns)
    {
        // PlayerPrefs supplies the Russian placeholder when the name key is absent, so both
        // languages interpolate a non-null name.
        var userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

        if (countRuns == 0)
        {
            Start();
            Invoke("ShowTextCanvas", 0.1f);

            var messages = new List<TextCanvasController.Message>();

            // userName is interpolated at the start of both the Russian and the English line, so
            // it shows regardless of language.
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.VioletEnemySprite,
                NameLeft = TextCanvasController.Message.IconNames.Гыргыр,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{userName}, гыр гргргр р-р-р гр гыр-гры-гры" : $"{userName}, gyr r-r-r-r ror r-r-r-r gyr gyr"
            });

            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.FriendSprite,
                NameLeft = TextCanvasController.Message.IconNames.Гор,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Война близится к концу... Скоро настанет время мести" : $"The war is about to end… The time for revenge is close"
            });
            // The hero's two lines follow the ally's line, so the dialogue ends on the
            // instructions.
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{userName}, Именно из этого тунеля идет основная масса вражеских юнитов." : $"{userName}, the main part of enemy units are entering through this tunnel."
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Освободим планеты, окружим тунель защитными дронами и победа наша!" : $"Let's release the planets, troop round tunnel with drones and we will win!"
            });
            // Assigned before the scheduled ShowTextCanvas call can run, since Invoke defers it.
            textCanvasController.TextAndIcons = messages;
            textCanvasController.ShowNextMessage(false);
        }
    }
}
