/*
 * Shows a queue of dialogue messages on a panel that slides in from below and back out. A caller
 * fills TextAndIcons, calls ShowPanel and then ShowNextMessage; each later call shows the next
 * queued message, and once the queue is empty it starts the slide out. Update moves the panel, and
 * when it is fully hidden it calls UIController.HideTextPanel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TextCanvasController : MonoBehaviour
{
    public class Message
    {
        public enum IconNames
        {
            NULL,
            Леля,
            Яровит,
            Кракас,
            Ючильчи,
            Гор,
            Гыргыр
        }

        /// <summary>
        /// A ColorText left at its default has alpha 0, which makes ShowNextMessage pick the
        /// speaker's color instead.
        /// </summary>
        public string Text { get; set; }
        public Sprite IconLeft { get; set; }
        public IconNames NameLeft { get; set; }
        public Sprite IconRight { get; set; }
        public IconNames NameRight { get; set; }
        public Color ColorText {get; set; }
    }

    public List<Message> TextAndIcons;
    public Text Text;
    public Text TextLeft;
    public Text TextRight;
    public Image ImageLeft;
    public Image ImageRight;
    public RectTransform Panel;

    private Color normalSpriteColor = Color.white;
    private Vector3 panelPosition;
    private Vector3 panelHidePosition;
    private bool isNeedShowPanel;
    private float time;
    private GameController gameController;
    protected List<PlayerProperties> playersProperties;
    private bool isCanShowNextMessage;

    void Start()
    {
        panelPosition = Panel.localPosition;
        // The hidden position is 400 world units below the layout position. It is read back as
        // localPosition because Update animates localPosition.
        Panel.position -= new Vector3(0, 400f, 0);
        panelHidePosition = Panel.localPosition;

        GetPlayersPropertiesAndGameController();
    }

    private void GetPlayersPropertiesAndGameController()
    {
        // Loaded lazily so that GetColorByName also works when it runs before this component's
        // Start.
        if (playersProperties == null)
            playersProperties = FindObjectsOfType<PlayerProperties>().ToList();
        if (gameController == null)
            gameController = FindObjectOfType<GameController>();
    }

    private void Update()
    {
        if (isNeedShowPanel)
        {
            // Slerp clamps its factor to 0..1, so each slide takes one second counted from the
            // time ShowPanel or HidePanel stored.
            Panel.localPosition = Vector3.Slerp(panelHidePosition, panelPosition, Time.time - time);
            // User clicks are ignored until the panel is within 5 units of its shown height.
            isCanShowNextMessage = Mathf.Abs(Panel.localPosition.y - panelPosition.y) < 5f;
        }
        else if (Panel.localPosition != panelHidePosition)
        {
            Panel.localPosition = Vector3.Slerp(panelPosition, panelHidePosition, Time.time - time);
            // The text canvas is switched off only after the slide out has fully finished.
            if (Panel.localPosition == panelHidePosition)
                gameController.UiController.HideTextPanel();
        }
    }

    private Color GetColorByName(Message.IconNames iconName)
    {
        GetPlayersPropertiesAndGameController();

        switch (iconName)
        {
            case Message.IconNames.Кракас:
                // If no PlayerProperties belongs to that player, First throws.
                return playersProperties.First(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerRed).Color;
            case Message.IconNames.Гор:
                return playersProperties.First(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerFriend).Color;
            case Message.IconNames.Гыргыр:
                return playersProperties.First(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerViolet).Color;
            case Message.IconNames.Ючильчи:
                return playersProperties.First(x => x.GetComponent<MyGameObject>().Player == Globals.Player.PlayerOrange).Color;
            case Message.IconNames.Яровит:
                return Globals.HexToColor("9DD865FF");
            case Message.IconNames.Леля:
                return Globals.HexToColor("FF52ABFF");
            default:
                return Color.white;
        }
    }

    public void ShowNextMessage(bool isClickedByUser = false)
    {
        // Calls from code always go through; a user click goes through only once the panel has
        // settled.
        if(!isClickedByUser || isCanShowNextMessage)
        { 
            if (TextAndIcons != null && TextAndIcons.Count > 0)
            {
                // An explicit color with nonzero alpha wins. Otherwise the left speaker's color is
                // used, then the right one's; with both NULL the text is white.
                Text.color = TextAndIcons[0].ColorText.a != 0 ? TextAndIcons[0].ColorText : GetColorByName(TextAndIcons[0].NameLeft != Message.IconNames.NULL ? TextAndIcons[0].NameLeft : TextAndIcons[0].NameRight);
                Text.text = TextAndIcons[0].Text;
                ImageLeft.sprite = TextAndIcons[0].IconLeft;
                // A missing sprite gets Color.clear, so the empty image slot stays invisible.
                ImageLeft.color = TextAndIcons[0].IconLeft != null ? normalSpriteColor : Color.clear;
                ImageRight.sprite = TextAndIcons[0].IconRight;
                ImageRight.color = TextAndIcons[0].IconRight != null ? normalSpriteColor : Color.clear;
                TextLeft.text = TextAndIcons[0].NameLeft != Message.IconNames.NULL ? Lang.GetNameFromIconNames(TextAndIcons[0].NameLeft) : string.Empty;
                TextLeft.color = Text.color;
                TextRight.text = TextAndIcons[0].NameRight != Message.IconNames.NULL ? Lang.GetNameFromIconNames(TextAndIcons[0].NameRight) : string.Empty;
                TextRight.color = Text.color;

                // The shown message is removed, so the head of the list is always the next one to
                // show.
                TextAndIcons.Remove(TextAndIcons[0]);
            }
            else
            {
                // Hiding starts only if the panel is showing, so an extra call on an empty queue
                // does not reset the slide timer.
                if (isNeedShowPanel)
                {
                    HidePanel();
                }
            }
        }
    }

    public void ShowPanel()
    {
        isNeedShowPanel = true;
        // Resetting time restarts the slide in Update from the start of its interpolation.
        time = Time.time;
    }

    public void HidePanel()
    {
        isNeedShowPanel = false;
        time = Time.time;
    }
}
