/*
 * Sets up a level that overrides neither IsGameOver nor IsHaveAlliesByStart, so it keeps the base
 * class's behaviour for both. On the first preparation call it reruns Start, schedules
 * ShowTextCanvas 0.1 seconds later, and loads a five-line dialogue into textCanvasController. That
 * dialogue moves from an enemy's claim to the hero's instructions and ends with a tip about the
 * Production command.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


public class Level4 : LevelComponent
{
    protected override void Start()
    {
        base.Start();
    }

    void Update()
    {
    }

    /// <summary>
    /// Only a countRuns of 0 builds and starts the dialogue; any other count returns without
    /// effect.
    /// </summary>
    public override void DoOnRunPreparationActoin(int countRuns)
    {
        // PlayerPrefs gives the Russian placeholder when no name has been saved; the name is used
        // only in the third message.
        var userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");
        if (countRuns == 0)
        {
            Start();
            // Invoke defers ShowTextCanvas, so the messages below are assigned and the first one
            // requested before it runs.
            Invoke("ShowTextCanvas", 0.1f);


            var messages = new List<TextCanvasController.Message>();

            // Each Text takes the Russian string only when the current language is Ru; every other
            // language gets English.
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.OrangeEnemySprite,
                NameLeft = TextCanvasController.Message.IconNames.Ючильчи,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Мы захватить эта планета давно! Она наша!" : $"We invade this planet a while ago! Planet ours!"
            });

            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Ты забываешь, что эта планета была исконно планетой содружества!" : $"You forget that the planet was a part of commonwealth from the beginning!"
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,

                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"{userName}, у планеты 4 защитных дрона, просто так нам ее не захватить" : $"{userName}, the planet has 4 protecting drones, it is not that easy to invade it"
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,

                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Нам нужно создать как можно больше войск для массированной атаки" : $"We need to create as many troops as possible for a massive attack"
            });
            messages.Add(new TextCanvasController.Message
            {
                IconLeft = LevelImages.GirlSprite,
                IconRight = LevelImages.ProductionSprite,
                NameLeft = TextCanvasController.Message.IconNames.Леля,
                Text = Lang.CurrentLanguage == Lang.Language.Ru ? $"Давай нашим планетам команду \"Производство\" до тех пор, пока количество войск у каждой не привысит 40 \n и тогда атакуй" : $"Assign our teams \u00A0\"Production\" command until the amount of troops for each will not exceed 40 \n and then attack" 
            });
            // The whole list replaces TextAndIcons before ShowNextMessage is asked to start it.
            textCanvasController.TextAndIcons = messages;
            textCanvasController.ShowNextMessage(false);
        }
    }
}
