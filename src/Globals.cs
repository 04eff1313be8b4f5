/*
 * Holds the game's rules as static members: player identities and teams, player colours,
 * PlayerPrefs keys and formulas by planet type and upgrade level. Every formula is linear in level
 * minus one, so level 1 gives the base value. Colours are read from PlayerProperties on the
 * scene's objects tagged Player.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Правила игры и ключи сохранённых настроек.
/// </summary>
public static class Globals
{
    public enum Player
    {
        User,
        PlayerNeutral,
        PlayerFriend,
        PlayerRed,
        PlayerOrange,
        PlayerViolet
    }

    // ключи PlayerPrefs
    public const string CURRENT_LEVEL = "CURRENT_LEVEL";
    public const string USER_NAME = "USER_NAME";
    public const string IS_BUY = "IS_BUY";
    public const string Language = "Language";

    public const int SatelliteMaxCount = 4;         // четыре места для спутников у планеты
    public const int SatelliteLives = 3;
    public const int UnitMinCountforAttack = 5;     // планета атакует, только если войск больше
    public const int LevelMax = 10;                 // максимальный уровень игрока

    /// <summary>
    /// Команда игрока: освободители (пользователь и союзник), захватчики, нейтральные.
    /// </summary>
    public static int GetTeamByPlayer(Player player)
    {
        // User and friend are team 0, red, orange and violet are team 1, and the default gives 2
        // to the neutral player and any other value. Two neutral objects therefore count as the
        // same team.
        switch (player)
        {
            case Player.User:
            case Player.PlayerFriend:
                return 0;
            case Player.PlayerRed:
            case Player.PlayerOrange:
            case Player.PlayerViolet:
                return 1;
            default:
                return 2;
        }
    }

    public static bool CheckIsSameTeam(GameObject first, GameObject second)
    {
        return GetTeamByPlayer(first.GetComponent<MyGameObject>().Player) == GetTeamByPlayer(second.GetComponent<MyGameObject>().Player);
    }

    public static Color GetColorPlayer(Player player)
    {
        // First throws when no object tagged Player belongs to that player, as in a scene without
        // player objects.
        return GameObject.FindGameObjectsWithTag("Player")
            .First(x => x.GetComponent<MyGameObject>().Player == player)
            .GetComponent<PlayerProperties>().Color;
    }

    public static Color GetColor(GameObject gameObject)
    {
        return GetColorPlayer(gameObject.GetComponent<MyGameObject>().Player);
    }

    /// <summary>
    /// Цвет из строки вида "RRGGBBAA".
    /// </summary>
    public static Color HexToColor(string hex)
    {
        // Each pair of characters is read as base 16 and divided by 255, so "FF000080" gives red 1
        // and alpha about 0.502. A string shorter than eight characters makes Substring throw.
        return new Color(HexByte(hex, 0), HexByte(hex, 2), HexByte(hex, 4), HexByte(hex, 6));
    }

    private static float HexByte(string hex, int index)
    {
        return System.Convert.ToInt32(hex.Substring(index, 2), 16) / 255f;
    }

    // максимальное количество войск на планете
    public static int GetUnitMaxCountByPlanetType(Planet.PlanetType planetType, int livesLevel)
    {
        switch (planetType)
        {
            // For example, a Normal planet at lives level 3 holds 25 + 2 × 5 = 35 units, and a Big
            // one at level 1 holds 50.
            case Planet.PlanetType.Big: return 50 + (livesLevel - 1) * 10;
            case Planet.PlanetType.Normal: return 25 + (livesLevel - 1) * 5;
            default: return 15 + (livesLevel - 1) * 3;
        }
    }

    // прирост войск за ход
    public static int GetUnitCreatePerRoundByPlanetType(Planet.PlanetType planetType, int livesLevel)
    {
        switch (planetType)
        {
            // For example, a Big planet at lives level 2 gains 4 units per round and a Small one
            // at level 1 gains 1.
            case Planet.PlanetType.Big: return 3 + (livesLevel - 1);
            case Planet.PlanetType.Normal: return 2 + (livesLevel - 1);
            default: return 1 + (livesLevel - 1);
        }
    }

    // войска, которые получает захваченная планета
    public static int GetUnitCreateWhenCapturedByPlanetType(Planet.PlanetType planetType, int livesLevel)
    {
        switch (planetType)
        {
            case Planet.PlanetType.Big: return 5 + (livesLevel - 1);
            case Planet.PlanetType.Normal: return 3 + (livesLevel - 1);
            default: return 2 + (livesLevel - 1);
        }
    }

    // скорость войск, единиц в секунду
    public static float GetUnitSpeed(int attackLevel)
    {
        // Level 1 gives 1 unit per second and level 3 gives 1.4.
        return 1f + (attackLevel - 1) * 0.2f;
    }

    // задержка между выстрелами спутника, секунд
    public static float GetSatelliteAttackDelay(int protectLevel)
    {
        // The delay is the inverse of the same growth: level 1 waits 1 second and level 6 waits 1
        // / 2 = 0.5 seconds.
        return 1f / (1f + (protectLevel - 1) * 0.2f);
    }

    // скорость вращения планеты, градусов в секунду
    public static float GetPlanetSpeedRotateByPlanetType(Planet.PlanetType planetType, int protectLevel)
    {
        // For example, a Small planet at protection level 2 turns 20 × 1.2 = 24 degrees per
        // second.
        float speed = planetType == Planet.PlanetType.Big ? 10f : planetType == Planet.PlanetType.Normal ? 15f : 20f;
        return speed * (1f + (protectLevel - 1) * 0.2f);
    }

    // опыт, нужный для перехода на уровень level
    public static int GetExperienceForNewLevel(int level)
    {
        // Level 1 needs 0 experience, level 2 needs 100 and LevelMax, level 10, needs 900.
        return 100 * (level - 1);
    }
}
