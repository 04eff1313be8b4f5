/*
 * Sets up a level in which the user starts with an ally and loses if either side is wiped out.
 * Dialogue is tied to two preparation runs. Run 0 restarts setup and explains the map. Run 4 opens
 * the text panel again for a warning from the enemy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level10 : LevelComponent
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
    /// Returning true tells LevelComponent that this level begins with allied forces on the map.
    /// </summary>
    protected override bool IsHaveAlliesByStart()
    {
        return true;
    }

    public override bool IsGameOver()
    {
        // Ownership is checked by exact player, not by team. The game ends when the user owns zero
        // planets or PlayerFriend owns zero planets, e.g. losing the ally's last planet ends the
        // game even if the user holds many.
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

            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.GirlSprite, NameLeft = TextCanvasController.Message.IconNames.Леля, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                    string.Format("В центре карты находится особая область космоса, которая заряжает корабли энергией и они двигаются быстрей")
                    :"In the middle of map a special region of space is located, which provides space shuttles with energy to move faster."});
            textCanvasController.TextAndIcons = listmessage;
            textCanvasController.ShowNextMessage(false);
        }


        // Runs 1 to 3, and any run after 4, show no dialogue.
        if (countRuns == 4)
        {
            // Unlike the run-0 branch, this one does not call Start again. It only reopens the
            // text panel through the UI controller before scheduling the canvas.
            gameController.UiController.ShowTextPanel();
            Invoke("ShowTextCanvas", 0.1f);
            System.Collections.Generic.List<TextCanvasController.Message> listmessage =
            new System.Collections.Generic.List<TextCanvasController.Message>();

            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.RedEnemySprite, NameLeft = TextCanvasController.Message.IconNames.Кракас, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                    string.Format("Букашка! Раздавить!"):"Bug! Kill it!"});

            // userName fills {0} and the enemy speaker's localized name fills {1}.
            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.FriendSprite, NameLeft = TextCanvasController.Message.IconNames.Яровит, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                    string.Format("{0}, ты делаешь успехи в освобождении наших планет от захватчиков. \n{1} от этого в ярости",
                    userName, Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Кракас)):
                    string.Format("{0}, you are making a progress in liberating our planets from invaders. \n{1} is mad about it",
                    userName, Lang.GetNameFromIconNames(TextCanvasController.Message.IconNames.Кракас))});


            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.FriendSprite, NameLeft = TextCanvasController.Message.IconNames.Яровит, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                    string.Format("Он будет постоянно нападать, учти это и контратакуй"):"He will be attacking, thinkg about it and plan further"});

            textCanvasController.TextAndIcons = listmessage;
            textCanvasController.ShowNextMessage(false);
        }
    }
}
