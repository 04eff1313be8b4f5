/*
 * Main menu: loads the language, tells every active LevelObject how many levels are passed, and
 * can show a localised loading label.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Карта уровней.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    public Text TextLoading;

    void Start()
    {
        Lang.LoadLanguage();
        // CURRENT_LEVEL - уровень, который играть; пройден предыдущий
        int passedLevel = PlayerPrefs.GetInt(Globals.CURRENT_LEVEL, 1) - 1;
        // With nothing stored, the default of 1 gives 0 passed levels; a stored 3 gives 2.
        foreach (LevelObject levelObject in FindObjectsOfType<LevelObject>())
            levelObject.SetCurrentLevel(passedLevel);
    }

    public void ShowLoading()
    {
        TextLoading.text = Lang.Loading;
        TextLoading.gameObject.SetActive(true);
    }
}
