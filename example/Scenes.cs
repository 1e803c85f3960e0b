using UnityEngine;

/// <summary>
/// The scenes the build settings would list, each built in code.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        GameData.Load();
        Engine.RegisterScene("Menu", MenuScene.Build);
        Engine.RegisterScene("Main", MainScene.Build);
    }
}
