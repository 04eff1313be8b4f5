/*
 * Handles a level fought with an allied AI, ending it when either the user or the friend has no
 * planets. The first preparation call reruns Start, schedules ShowTextCanvas 0.1 seconds later and
 * loads a two-line exchange between the hero and the ally into textCanvasController. Later calls
 * leave everything as it is.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


public class Level25: LevelComponent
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
    /// Both sides are counted separately. For example, user 0 planets ends the level at once, with
    /// no need to check the friend.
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

            // Lang.GetNameFromIconNames supplies the addressed name in both the Russian and the
            // English branch, so the name follows the current language too.
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,

                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Гор)}, Месть не вернет наших родных и близких, пойми это!" : $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Гор)}, Revenge will not return our loved ones, understand it!"
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.FriendSprite,
                NameLeft = TextCanvasController.Message.IconNames.Гор,

                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Отойди и не мешай мне творить справедливость!" : $"Get away and do not bother me justice!"
            });
            // TextAndIcons is set before the delayed ShowTextCanvas runs, because Invoke only
            // schedules it.
            textCanvasController.TextAndIcons = messages;
            textCanvasController.ShowNextMessage(false);
        }
    }
}
