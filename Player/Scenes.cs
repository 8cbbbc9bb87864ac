/*
 * Maps each scene name the game loads to a method that builds that scene's objects. The three
 * loading names share LoadingScene.Build and differ only in the scene it opens next.
 */
using UnityEngine;

/// <summary>
/// The scenes by the names the game's LoadScene calls use.
/// </summary>
public static class Scenes
{
    public static void RegisterAll()
    {
        Engine.RegisterScene("Main", MainScene.Build);
        // The lambda fixes the destination, here Lobby, now, but the screen is built only when the
        // builder is invoked.
        Engine.RegisterScene("Loading", () => LoadingScene.Build("Lobby"));
        Engine.RegisterScene("Lobby", LobbyScenes.Lobby);
        Engine.RegisterScene("Character", LobbyScenes.Character);
        Engine.RegisterScene("Weapon", LobbyScenes.Weapon);
        Engine.RegisterScene("Mine", LobbyScenes.Mine);
        Engine.RegisterScene("Shop", ShopScene.Build);
        Engine.RegisterScene("MapSelect", MapSelectScene.Build);
        Engine.RegisterScene("Loading_togame", () => LoadingScene.Build("Game"));
        Engine.RegisterScene("Loading_tomapselect", () => LoadingScene.Build("MapSelect"));
        Engine.RegisterScene("Game", GameScene.Build);
        Engine.RegisterScene("Tutorial", TutorialScene.Build);
    }
}
