/*
 * Holds the selected UI language and turns it into display strings for menus, HUD labels and
 * dialogue speaker names. ChangeLanguage saves the choice to PlayerPrefs, and LoadLanguage reads
 * it back into a static field. Every text property and GetNameFromIconNames switches on that
 * field, so LoadLanguage (or ChangeLanguage) has to run before any text is read, or the strings
 * come out in the enum's default language.
 */
using UnityEngine;

public static class Lang
{
    /// <summary>
    /// Static state shared by all callers. Until LoadLanguage or ChangeLanguage assigns it, it
    /// holds default(Language), which is Ru because Ru is the first enum member.
    /// </summary>
    private static Language currentLanguage;

    public enum Language
    {
        Ru,
        En
    }

    /// <summary>
    /// Sets the in-memory language and persists it in one call, so text read right afterwards
    /// already uses the new language.
    /// </summary>
    public static void ChangeLanguage(Language language)
    {
        currentLanguage = language;
        // Stored ids are 0 for Ru and 1 for En, and LoadLanguage decodes them with the same
        // mapping. Both methods must change together if members are added.
        int langId = 0; 
        switch (language)
        {
            case Language.Ru: langId = 0; break;
            case Language.En: langId = 1; break;
        }
        // PlayerPrefs.Save writes straight to disk instead of waiting for the application to quit,
        // so the choice survives a crash.
        PlayerPrefs.SetInt(Globals.Language, langId);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Restores the language that ChangeLanguage saved.
    /// </summary>
    public static void LoadLanguage()
    {
        // When no value is stored yet, 1 is used, so a fresh install starts in English.
        int langId = PlayerPrefs.GetInt(Globals.Language, 1);
        // An id other than 0 or 1 matches no case and leaves currentLanguage as it was.
        switch (langId)
        {
            case 0: currentLanguage = Language.Ru; break;
            case 1: currentLanguage = Language.En; break;
        }
    }

    public static Language CurrentLanguage
    {
        get
        {
            return currentLanguage;
        }
    }

    /// <summary>
    /// The result contains a {0} placeholder and is meant for string.Format with the level number,
    /// e.g. Level {0} formatted with 3 gives "Level 3".
    /// </summary>
    public static string Level
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Уровень {0}";
                case Language.En: return "Level {0}";
            }
            // Reached only if currentLanguage holds a value outside the declared members, for
            // example through a cast. The same fallback ends every property below.
            return "not implemented";
        }
    }
    
    public static string Attack
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Атака";
                case Language.En: return "Attack";
            }
            return "not implemented";
        }
    }

    public static string Protection
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Защита";
                case Language.En: return "Protection";
            }
            return "not implemented";
        }
    }

    public static string Lives
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Жизни";
                case Language.En: return "Lives";
            }
            return "not implemented";
        }
    }

    public static string Production
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Производство";
                case Language.En: return "Production";
            }
            return "not implemented";
        }
    }

    public static string TargetSelection
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Выбор цели";
                case Language.En: return "Target selection";
            }
            return "not implemented";
        }
    }

    public static string StartGame
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "В игру";
                case Language.En: return "Start";
            }
            return "not implemented";
        }
    }

    public static string Options
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Настройки";
                case Language.En: return "Options";
            }
            return "not implemented";
        }
    }


    public static string About
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "О нас";
                case Language.En: return "About us";
            }
            return "not implemented";
        }
    }

    public static string Loading
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Загрузка...";
                case Language.En: return "Loading...";
            }
            return "not implemented";
        }
    }

    public static string EnterName
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Введите ваше имя";
                case Language.En: return "Enter your name";
            }
            return "not implemented";
        }
    }

    public static string GameOver
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Вы проиграли";
                case Language.En: return "Game over";
            }
            return "not implemented";
        }
    }

    public static string Restart
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Переиграть";
                case Language.En: return "Restart";
            }
            return "not implemented";
        }
    }

    public static string MainMenu
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Меню";
                case Language.En: return "Menu";
            }
            return "not implemented";
        }
    }

    public static string GameWin
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Победа!";
                case Language.En: return "Victory!";
            }
            return "not implemented";
        }
    }

    public static string NextLevel
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Дальше";
                case Language.En: return "Next";
            }
            return "not implemented";
        }
    }

    public static string Pause
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Пауза";
                case Language.En: return "Pause";
            }
            return "not implemented";
        }
    }

    /// <summary>
    /// In Russian this returns the same text as StartGame, so the two labels cannot be told apart
    /// by text in that language.
    /// </summary>
    public static string BackToGame
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "В игру";
                case Language.En: return "Back";
            }
            return "not implemented";
        }
    }

    public static string Return
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Назад";
                case Language.En: return "Return";
            }
            return "not implemented";
        }
    }

    public static string Music
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Музыка";
                case Language.En: return "Music";
            }
            return "not implemented";
        }
    }
    public static string AlliesDestroyed
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Союзники были уничтожены...";
                case Language.En: return "Allies have been destroyed...";
            }
            return "not implemented";
        }
    }

    /// <summary>
    /// Turns a speaker enum value into a display name. The enum members are themselves Cyrillic
    /// identifiers, so the Russian branch only needs ToString, while English needs an explicit
    /// table.
    /// </summary>
    public static string GetNameFromIconNames(TextCanvasController.Message.IconNames name)
    {
        switch (CurrentLanguage)
        {
            // Enum.ToString returns the member identifier, e.g. IconNames.Гор gives "Гор".
            case Language.Ru: return name.ToString();
            case Language.En:
                switch (name)
                {
                    case TextCanvasController.Message.IconNames.Леля:
                        return "Lelia";
                    case TextCanvasController.Message.IconNames.Яровит:
                        return "Yarovit";
                    case TextCanvasController.Message.IconNames.Кракас:
                        return "Krakas";
                    case TextCanvasController.Message.IconNames.Ючильчи:
                        return "Uchilchi";
                    case TextCanvasController.Message.IconNames.Гор:
                        return "Ghor";
                    case TextCanvasController.Message.IconNames.Гыргыр:
                        return "Gyrgyr";
                        
                }
                // A speaker added to IconNames without an entry in the English table ends up here.
                return "not implemented";
        }
        // Reached only when currentLanguage is outside both declared languages.
        return "not implemented";
    }

    public static string Exit
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Выход";
                case Language.En: return "Exit";
            }
            return "not implemented";
        }
    }

    public static string HelpUs
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Убрать рекламу";
                case Language.En: return "Remove ADS";
            }
            return "not implemented";
        }
    }

    public static string Purchased
    {
        get
        {
            switch (CurrentLanguage)
            {
                case Language.Ru: return "Куплено";
                case Language.En: return "Purchased";
            }
            return "not implemented";
        }
    }
}
