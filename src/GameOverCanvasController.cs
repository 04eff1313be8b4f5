using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Панель поражения.
/// </summary>
public class GameOverCanvasController : MonoBehaviour
{
    public Text TextReason;

    // причина поражения: союзники уничтожены
    public void ShowReason()
    {
        TextReason.text = Lang.AlliesDestroyed;
    }
}
