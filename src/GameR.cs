using UnityEngine;

public class GameR
{
    /// <summary>
    /// Starts at MENU so ads use menu placement before GameStart is called.
    /// </summary>
    public static GameStateRALMEVEL gameState = GameStateRALMEVEL.MENU;

    /// <summary>
    /// RALMEVELCheck logs an error while this still equals "test"; SetPackage replaces it.
    /// </summary>
    public static string packageName = "test";
}
