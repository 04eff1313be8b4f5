/*
 * Configures a level with an allied AI that is lost when either the user or the friend is left
 * without planets. Its preparation hook acts only on the first call. That call reruns Start,
 * schedules ShowTextCanvas with a 0.1 second delay and gives textCanvasController a three-line
 * dialogue, all from one speaker, to begin showing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


public class Level22: LevelComponent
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
    /// For example, user 3 planets and friend 0 planets: the first count is 3, so the second is
    /// evaluated, gives 0 &lt; 1, and the level is over.
    /// </summary>
    public override bool IsGameOver()
    {
       return GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User) < 1
            || GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend) < 1;
    }

    public override void DoOnRunPreparationActoin(int countRuns)
    {
        // The Russian placeholder is used if the player never saved a name.
        var userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

        // A countRuns of 0 is the only value that has an effect; any other value returns without
        // doing anything.
        if (countRuns == 0)
        {
            Start();
            // This is only scheduled, so the messages below are assigned first in this same call.
            Invoke("ShowTextCanvas", 0.1f);

            var messages = new List<TextCanvasController.Message>();

            // Each line picks Russian when the current language is Ru and English for every other
            // language.
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,
               
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{userName}, мы уже близки к победе над захватчиками" : $"{userName}, we are about to win the invaders"
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,

                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"В центре карты распологаетя пространственный тунель. Через него поступают вражеские юниты" : $"In the middle of map there is a space tunnel. Enemy troops are entering through it" 
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,


                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Нам необходимо освободить все планеты и построить на них защиту, чтобы не дать врагам снова захватить их" : $"We need to free all planets and build protection on them, in order to prevent the second invasion of them" 
            });
            // TextAndIcons is replaced wholesale, then ShowNextMessage starts the new list.
            textCanvasController.TextAndIcons = messages;
            textCanvasController.ShowNextMessage(false);
        }
    }
}
