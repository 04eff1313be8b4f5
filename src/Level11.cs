/*
 * Sets up a level with an opening exchange at run 0 and a one-time hint that appears once the user
 * holds enough planets. The field isShowTextForExperience links the preparation runs together:
 * every run after the first checks the user's planet count until the hint has been shown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level11 : LevelComponent
{
    /// <summary>
    /// One-shot flag that stops the hint from showing again. It lives on the component instance, so
    /// it starts as false again whenever a new instance is created.
    /// </summary>
    bool isShowTextForExperience = false;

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
    /// Run 0 always shows the intro. Later runs fall through to the hint check until it succeeds.
    /// </summary>
    public override void DoOnRunPreparationActoin(int countRuns)
    {
        string userName = PlayerPrefs.GetString(Globals.USER_NAME, "Имя игрока");
        if (countRuns == 0)
        {
            this.Start();
            Invoke("ShowTextCanvas", 0.1f);
            System.Collections.Generic.List<TextCanvasController.Message> listmessage =
            new System.Collections.Generic.List<TextCanvasController.Message>();

            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.OrangeEnemySprite, NameLeft = TextCanvasController.Message.IconNames.Ючильчи, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                    string.Format("Моя не хотеть война! Моя только хотеть планет для моего народа") : "Me no want war! Me want planet my people"});

            listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.HeroSprite, NameLeft = TextCanvasController.Message.IconNames.Яровит, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                    string.Format("Если бы пришел к нам с миром, мы бы научили вас оживлять планеты. \nА раз ты пришел с войной, так получи войну!") :
                    "If you came to us with peace, we could teach you how to reanimate planets.\nBut if you came here for war, you will get it!" });
            textCanvasController.TextAndIcons = listmessage;
            textCanvasController.ShowNextMessage(false);
        }
        else if(isShowTextForExperience == false)
        { 
            // Counts Planet components owned exactly by Globals.Player.User across the whole
            // scene. The hint fires once the count exceeds 3, i.e. at 4 or more planets.
            if (MonoBehaviour.FindObjectsOfType<Planet>().ToList().Where(x=>x.GetComponent<MyGameObject>().Player == Globals.Player.User).Count() > 3)
            {
                // The flag is set before the dialogue is built, so the hint can only be queued
                // once even though this method runs on every preparation pass.
                isShowTextForExperience = true;
                // This branch opens the text panel but does not schedule ShowTextCanvas the way
                // the run-0 branch does.
                gameController.UiController.ShowTextPanel();
                System.Collections.Generic.List<TextCanvasController.Message> listmessage =
                new System.Collections.Generic.List<TextCanvasController.Message>();

                listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.GirlSprite, NameLeft = TextCanvasController.Message.IconNames.Леля, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                        string.Format("{0}, а знал ли ты, что если не дать планете команду и начать бой, то планете автоматически присвоится команда \"Производство\"?", userName) :
                        string.Format("{0}, did you know that you will not give a team to planet and will not start battle, then this planet will automatically get a team \"Production\"", userName)});

                listmessage.Add(new TextCanvasController.Message { IconLeft = LevelImages.GirlSprite, NameLeft = TextCanvasController.Message.IconNames.Леля, Text = Lang.CurrentLanguage == Lang.Language.Ru?
                        string.Format("Можешь использовать этот трюк для более быстрой раздачи команд") :
                        "You can use the trick for faster distribution of teams"});

                textCanvasController.TextAndIcons = listmessage;
                textCanvasController.ShowNextMessage(false);
            }
        }
    }
}
