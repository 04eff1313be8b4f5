/*
 * Runs a level with an ally that is lost when the user or the friend holds no planet. Its first
 * preparation call reruns Start, schedules ShowTextCanvas in 0.1 seconds and starts a single-line
 * dialogue from the ally.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


public class Level24: LevelComponent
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
    /// For example, user 1 planet and friend 0 gives true, because 0 &lt; 1.
    /// </summary>
    public override bool IsGameOver()
    {
       return GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User) < 1
            || GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend) < 1;
    }

    public override void DoOnRunPreparationActoin(int countRuns)
    {
        var userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");
        if (countRuns == 0)
        {
            Start();
            Invoke("ShowTextCanvas", 0.1f);

            var messages = new List<TextCanvasController.Message>();

            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.FriendSprite,
                NameLeft = TextCanvasController.Message.IconNames.Гор,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Их галактика очень похожа на нашу... в бой!" : $"Their galaxy very similar to our ... fight!"
            });
   
            // Even a one-element list goes through TextAndIcons and ShowNextMessage like the
            // longer dialogues.
            textCanvasController.TextAndIcons = messages;
            textCanvasController.ShowNextMessage(false);
        }

    }
}
