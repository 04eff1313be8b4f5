/*
 * Runs one level in which the user fights beside an allied AI, and the level ends as soon as
 * either the user or that ally holds no planet. DoOnRunPreparationActoin drives the story. On its
 * first call it reruns Start, schedules ShowTextCanvas and loads a three-line dialogue into
 * textCanvasController. On later calls it retunes the red and friend AIs and plays a second,
 * four-line dialogue through the UI controller's text panel. The isShowingSecondMsg flag keeps
 * that second dialogue to a single showing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


public class Level20: LevelComponent
{
	protected override void Start()
	{
		base.Start();
	}
	
	void Update()
	{
    }
    /// <summary>
    /// Set once the second dialogue has been queued, so that later calls while runCount is still 1
    /// do not rebuild and restart it.
    /// </summary>
    bool isShowingSecondMsg;

    protected override bool IsHaveAlliesByStart()
    {
        return true;
    }

    /// <summary>
    /// Returns true when either side owns no planet. For example, user 2 planets and friend 0 gives
    /// 0 &lt; 1, so the game ends even though the user still holds ground. Each side is counted in
    /// its own pass over GetAllPlanets.
    /// </summary>
    public override bool IsGameOver()
    {
       return GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User) < 1
            || GetAllPlanets().Count(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend) < 1;
    }

    public override void DoOnRunPreparationActoin(int countRuns)
    {
        // PlayerPrefs returns the given Russian placeholder when no name has been saved, so the
        // greeting lines always interpolate some text.
        var userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");

        // Only the first call builds the opening dialogue; every later call takes the else branch.
        if (countRuns == 0)
        {
            Start();

            // Invoke only schedules ShowTextCanvas 0.1 seconds ahead, so the message list below is
            // assigned and the first line requested before that call runs.
            Invoke("ShowTextCanvas", 0.1f);

            var messages = new List<TextCanvasController.Message>();

            // Each Text uses the Russian line only when the current language is Ru; any other
            // language gets the English line.
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.FriendSprite,
                NameLeft = TextCanvasController.Message.IconNames.Гор,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Леля)}, враги захватили соседнюю планету, тебе нужно срочно покинуть эту землю!" : $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Леля)}, enemies invaded the neighbor planet, you need tp leave the planet!"
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.GirlSprite,
                NameLeft = TextCanvasController.Message.IconNames.Леля,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Нет, я останусь тут и дождусь подкрепления" : $"No, I stay here and wait for help"
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.FriendSprite,
                NameLeft = TextCanvasController.Message.IconNames.Гор,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{userName}, нам не успеть, помоги же!" : $"{userName}, we are not making this on time, help me!"
            });

            textCanvasController.TextAndIcons = messages;
            textCanvasController.ShowNextMessage(false);
        }
        else
        {
            // This check reads the runCount member, not the countRuns parameter. While runCount is
            // above zero, both AI types are reassigned on every call.
            if (runCount > 0)
            {
                // First throws InvalidOperationException if no PlayerAI belongs to PlayerRed.
                // FindObjectsOfType searches the scene again for each of the two lookups.
                UnityEngine.Object.FindObjectsOfType<PlayerAI>().First(x => x.gameObject.GetComponent<MyGameObject>().Player == Globals.Player.PlayerRed)
                    .AiType = PlayerAI.PlayerAIType.MiddleFirstProtectorThenAttackerWeakest;
                UnityEngine.Object.FindObjectsOfType<PlayerAI>().First(x => x.gameObject.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend)
                    .AiType = PlayerAI.PlayerAIType.MiddleAttackerWeakest;
            }

            if (runCount == 1 && !isShowingSecondMsg)
            {
                isShowingSecondMsg = true;

                // This dialogue opens the panel directly through the UI controller, instead of
                // through the delayed ShowTextCanvas used at the start.
                gameController.UiController.ShowTextPanel();

                var messages = new List<TextCanvasController.Message>();

                messages.Add(new TextCanvasController.Message
                {
                    IconLeft = LevelImages.FriendSprite,
                    NameLeft = TextCanvasController.Message.IconNames.Гор,
                    Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{TextCanvasController.Message.IconNames.Леля}, нееееет!!!" : $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Леля)}, noooo!!!"
                });
                messages.Add(new TextCanvasController.Message
                {
                    IconLeft = LevelImages.FriendSprite,
                    NameLeft = TextCanvasController.Message.IconNames.Гор,
                    Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{TextCanvasController.Message.IconNames.Кракас}, я уничтожу тебя и всех твои подданых!!!" : $"{Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Кракас)}, I will kill you and all your mates!!!"
                });
                messages.Add(new TextCanvasController.Message
                {
                    IconLeft = LevelImages.RedEnemySprite,
                    NameLeft = TextCanvasController.Message.IconNames.Кракас,
                    Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Что-то такое я уже слышал, хе-хе-хе" : $"I already heard something like that, ha-ha-ha"
                });
                messages.Add(new TextCanvasController.Message
                {
                    IconLeft = LevelImages.VioletEnemySprite,
                    NameLeft = TextCanvasController.Message.IconNames.Гыргыр,
                    Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Гыр-гр р-р-р-гыр" : $"Ror r-r-r-r gyr"
                });
                // Assigning TextAndIcons swaps in the four new lines before ShowNextMessage is
                // asked for the next one.
                textCanvasController.TextAndIcons = messages;
                textCanvasController.ShowNextMessage(false);

            }
        }
    }
}
