/*
 * Runs a level with an ally, lost once the user or the friend has no planet. Only the first
 * preparation call acts. It reruns Start, schedules ShowTextCanvas after 0.1 seconds and starts a
 * one-line message from the hero.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

  
public class Level26: LevelComponent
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
    /// For example, user 4 planets and friend 0 gives true, because the friend's count of 0 is
    /// below 1.
    /// </summary>
    public override bool IsGameOver()
    {
       return GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User) < 1
            || GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend) < 1;
    }

    public override void DoOnRunPreparationActoin(int countRuns)
    {
        var userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

        // Calls with any non-zero count fall through and do nothing.
        if (countRuns == 0)
        {
            Start();
            Invoke("ShowTextCanvas", 0.1f);

            var messages = new List<TextCanvasController.Message>();

            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,

                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Добьем остатки вражеской армии и отправляемся домой" : $"We will finish the remnants of the enemy army and go home"
            });
   
            // The single message is assigned and requested before the scheduled ShowTextCanvas
            // call executes.
            textCanvasController.TextAndIcons = messages;
            textCanvasController.ShowNextMessage(false);
        }

    }
    

}
