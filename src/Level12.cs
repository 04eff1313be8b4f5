/*
 * Sets up a level with an ally, lost as soon as either the user or PlayerFriend has no planets
 * left. Its only dialogue runs on the first preparation pass: it restarts setup, schedules
 * ShowTextCanvas and queues three messages that involve the allied speaker.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level12 : LevelComponent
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

    /// <summary>
    /// Returning true makes LevelComponent treat this level as one that starts with allied forces.
    /// </summary>
    protected override bool IsHaveAlliesByStart()
    {
        return true;
    }

    public override bool IsGameOver()
    {
        // Checks are per player, not per team. If PlayerFriend loses all its planets, the game
        // ends even while the user still holds planets.
        return GetAllPlanets().Where(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User).Count() < 1 ||
            GetAllPlanets().Where(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend).Count() < 1;
    }

    public override void DoOnRunPreparationActoin(int countRuns)
    {
        string userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");
        if (countRuns == 0)
        {
            this.Start();
            Invoke("ShowTextCanvas", 0.1f);
            System.Collections.Generic.List<TextCanvasController.Message> listmessage =
            new System.Collections.Generic.List<TextCanvasController.Message>();

            // {0} is filled with the enemy speaker's name, localized through
            // Lang.GetNameFromIconNames.
            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.FriendSprite, NameLeft = TextCanvasController.Message.IconNames.Гор, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                    string.Format("О нет! Это планета где я родился, там жили мои родители! \n{0}, я тебя уничтожу!",
                        Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Кракас)):
                        string.Format("Oh no! This is the planet, where my parents lived! \n{0}, I will kill you!\u00A0", 
                        Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Кракас))});

            // userName fills {0} and the allied speaker's localized name fills {1}.
            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.GirlSprite, NameLeft = TextCanvasController.Message.IconNames.Леля, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                    string.Format("{0}, {1} в гневе, я переживаю за его умение здраво мыслить", userName,
                    Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Гор)):
                    string.Format("{0}, {1} is angry. I am worried if he will be capable to think sanely", userName,
                    Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Гор))});

            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.GirlSprite, NameLeft = TextCanvasController.Message.IconNames.Леля, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                    string.Format("Он будет бесдумно атакавать \nприкрой его, не дай ему потерять все войско") :
                    "He will be attacking without thinking \n cover him, don't let him lose the whole troop"});
            textCanvasController.TextAndIcons = listmessage;
            textCanvasController.ShowNextMessage(false);
        }
    }
}
