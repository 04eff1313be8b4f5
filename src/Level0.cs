/*
 * Defines the scripted intro dialogue for one level and otherwise leaves the win, game-over and
 * per-run logic to LevelComponent. On the first preparation run it restarts the level setup,
 * schedules the text canvas and hands a three-message dialogue to textCanvasController.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level0 : LevelComponent
{
    // Use this for initialization
    override protected void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override bool IsWin()
    {
        return base.IsWin();
    }

    public override void DoOnRunActoin(int countRuns)
    {

    }

    public override bool IsGameOver()
    { 
        return base.IsGameOver();
    }

    /// <summary>
    /// Only the first call, with countRuns 0, does anything. Later preparation runs add no
    /// dialogue.
    /// </summary>
    public override void DoOnRunPreparationActoin(int countRuns)
    {
        if (countRuns == 0)
        {
            // Calls Start explicitly so that base-class setup runs again before the dialogue is
            // built.
            this.Start();
            // Unity's Invoke calls ShowTextCanvas by name 0.1 seconds later. A misspelled name
            // fails silently at run time, not at compile time.
            Invoke("ShowTextCanvas", 0.1f);
            System.Collections.Generic.List<TextCanvasController.Message> listmessage =
            new System.Collections.Generic.List<TextCanvasController.Message>();

            listmessage.Add(new TextCanvasController.Message {IconLeft = LevelImages.HeroSprite, Text = Lang.CurrentLanguage==Lang.Language.Ru?
                    "Эй, красотка, сходим вечером куда - нибудь?":"not implemented", NameLeft = TextCanvasController.Message.IconNames.Яровит });
            listmessage.Add(new TextCanvasController.Message { IconRight = LevelImages.GirlSprite, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                    "Конечно, сходим на кладбище \n выкопаеv свежий труп и полакомимся гнилью":"not implemented", 
                    NameRight = TextCanvasController.Message.IconNames.Леля });
            // The same sprite and speaker name are set on both sides, so this message shows one
            // speaker mirrored left and right.
            listmessage.Add(new TextCanvasController.Message { IconRight = LevelImages.RedEnemySprite, IconLeft = LevelImages.RedEnemySprite, Text = Lang.CurrentLanguage == Lang.Language.Ru? 
                    "Бээээээээээээ":"not implemented", NameRight = TextCanvasController.Message.IconNames.Кракас, NameLeft = TextCanvasController.Message.IconNames.Кракас });
            // The list has to be assigned before ShowNextMessage, because that call reads from
            // TextAndIcons.
            textCanvasController.TextAndIcons = listmessage;
            textCanvasController.ShowNextMessage(false);
        }
    }
}
