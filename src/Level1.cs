/*
 * Sets up the tutorial level: a win check plus an opening dialogue that explains the planet
 * commands. IsWin counts every planet still held by a team other than the user's. On the first
 * preparation run the level restarts its setup, schedules ShowTextCanvas and passes ten messages
 * to textCanvasController. Each message picks Russian or English text from Lang.CurrentLanguage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level1 : LevelComponent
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

        // Planets are compared by team, not by player, so planets owned by any player that
        // Globals.GetTeamByPlayer puts on the user's team do not block a win.
        List<GameObject> list =
        GetAllPlanets().Where(x => Globals.GetTeamByPlayer(x.GetComponent<MyGameObject>().Player) !=
            Globals.GetTeamByPlayer(Globals.Player.User)).ToList();

        // The level is won once no such planet is left. For example, if the user owns 2 planets
        // and the third planet changes to the user's team, the list is empty and IsWin returns
        // true.
        return list.Count() < 1;
    }

    public override void DoOnRunPreparationActoin(int countRuns)
    {
        // The stored player name is read on every preparation run, but it is only used in the
        // first dialogue. If no name has been saved, the Russian default text is shown even in
        // English.
        string userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");
        if (countRuns == 0)
        {
            this.Start();
            Invoke("ShowTextCanvas", 0.1f);
            System.Collections.Generic.List<TextCanvasController.Message> listmessage =
            new System.Collections.Generic.List<TextCanvasController.Message>();

            // The speaker's display name comes from Lang.GetNameFromIconNames, so the {1}
            // placeholder shows the Cyrillic name in Russian and the transliteration in English.
            listmessage.Add(new TextCanvasController.Message {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит,
                Text = Lang.CurrentLanguage == Lang.Language.Ru? string.Format(
                    "Приветствую, {0}! Меня зовут {1}, я командую войском освободителей. \nрад служить под твоим началом",
                    userName, Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Яровит)):string.Format("Hello, {0}! My name is {1}, I lead the army of liberators. \nglad to serve under your authority\u00A0",
                    userName, Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Яровит))
                }) ;
            // string.Format with no arguments returns the text unchanged, since it has no
            // placeholders. It is only a problem if a brace is added to the text.
            listmessage.Add(new TextCanvasController.Message {
                IconLeft = LevelImages.HeroSprite,
                NameLeft = TextCanvasController.Message.IconNames.Яровит, 
                Text = Lang.CurrentLanguage == Lang.Language.Ru? 
                string.Format("На твои плечи легла непростая задача - освободить планеты содружества от алчных захватчиков")
                : string.Format("You've got an ambitious task to liberate the planets of commonwealth from greedy invaders")
            });

            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.HeroSprite, NameLeft = TextCanvasController.Message.IconNames.Яровит, Text = 
                Lang.CurrentLanguage == Lang.Language.Ru? string.Format("Для начала нам необходимо захватить и оживить больше необитаемых планет. \nЭти две подходят идеально")
                : "For a start we need to invade and reanimate more uninhabited planets. \nThese two suits the best" });
            
            listmessage.Add(new TextCanvasController.Message { 
                IconLeft = LevelImages.HeroSprite, NameLeft = TextCanvasController.Message.IconNames.Яровит, Text = 
                Lang.CurrentLanguage == Lang.Language.Ru? string.Format("{0} расскажет как это сделать", Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Леля))
                : string.Format("{0} will explain how to do that", Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Леля)) });
            
            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.GirlSprite, NameLeft = TextCanvasController.Message.IconNames.Леля, Text = 
                Lang.CurrentLanguage == Lang.Language.Ru? string.Format("Кликни на нашу планету, выбери атаковать и выбери необитаемую планету")
                :"Click on our planet, select attack and then select the uninhabited planet\u00A0"});

            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.GirlSprite, NameLeft = TextCanvasController.Message.IconNames.Леля, Text = 
                Lang.CurrentLanguage == Lang.Language.Ru? "Подскажу по командам" :"Explain regarding the teams"});

            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.GirlSprite, NameLeft = TextCanvasController.Message.IconNames.Леля, IconRight = LevelImages.ProductionSprite, Text = 
                Lang.CurrentLanguage == Lang.Language.Ru? "Эта команда \"Производство\" - направляет все ресурсы планеты на производство войск"
                :"\"Production\" team sends all planet resources for creating troops\u00A0" });

            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.GirlSprite, NameLeft = TextCanvasController.Message.IconNames.Леля, IconRight = LevelImages.ProtectionSprite, Text = 
                Lang.CurrentLanguage == Lang.Language.Ru?  "Эта команда \"Защита\" - планета сооружает на своей орбите спутник - дроид, который атакует вражеские войска. \nПланета может иметь до 4 спутников" 
                :"\u00A0\"Defense\" team - planet creates on its orbit a \u00A0droid-satellite, which attacks enemy troops. \nPlanet might have up to 4 of them" });

            // The doubled backslash is a C# escape, so the player sees 3\4.
            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.GirlSprite, NameLeft = TextCanvasController.Message.IconNames.Леля, IconRight = LevelImages.AttackSprite, Text =
                Lang.CurrentLanguage == Lang.Language.Ru ? "Это команда \"Атака\" - планета посылает 3\\4 войск в атаку на выбранную цель" :
                "\"Attack\" team - planet sends 3\\4 troops on selected target" });

            // The last message goes back to the first speaker, which closes the tutorial dialogue.
            listmessage.Add(new TextCanvasController.Message { 
                IconLeft = LevelImages.HeroSprite, NameLeft = TextCanvasController.Message.IconNames.Яровит, Text =Lang.CurrentLanguage == Lang.Language.Ru? "Удачи!":"Good luck!"});
            
            // Handing over the list and showing the first message happens in the same order in
            // every level: assign TextAndIcons, then call ShowNextMessage(false).
            textCanvasController.TextAndIcons = listmessage;
            textCanvasController.ShowNextMessage(false);
        }
    }
}
