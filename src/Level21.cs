/*
 * Sets up a level played beside an allied AI, where play ends once the user or the friend holds no
 * planet. The first preparation call reruns Start, schedules ShowTextCanvas 0.1 seconds later and
 * hands a two-line dialogue to textCanvasController. Calls with a non-zero count do nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Level21 : LevelComponent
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
    /// For example, if the user has 0 planets, the first count is already below 1, and the ||
    /// returns true without counting the friend's planets.
    /// </summary>
    public override bool IsGameOver()
    {
        return GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User) < 1
             || GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend) < 1;
    }

    public override void DoOnRunPreparationActoin(int countRuns)
    {
        // Falls back to the Russian placeholder when no name is saved.
        var userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

        if (countRuns == 0)
        {
            Start();


            Invoke("ShowTextCanvas", 0.1f);

            var messages = new List<TextCanvasController.Message>();

            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{userName}, я начинаю сомниваться в нашем союзнике" : $"{userName}, I starting to doubt about our ally"
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,

                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Гор)} хороший полководец, но в последнее время им овладела жажда мести" : $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Гор)} is a great captain, but lately he is seeking for revenge"
            });
            // The list is in place before ShowTextCanvas fires, because Invoke only schedules that
            // call.
            textCanvasController.TextAndIcons = messages;
            textCanvasController.ShowNextMessage(false);
        }
    }
}
