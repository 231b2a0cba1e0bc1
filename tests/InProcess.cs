using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game started in this process as the start command starts it (scene 0, then the main
/// screen), on a save file of its own. Tests that use it share the game's singletons, so they run
/// one at a time in this collection.
/// </summary>
public sealed class InProcessGame
{
    public InProcessGame()
    {
        Engine.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "inprocess-" + Guid.NewGuid().ToString("N") + ".txt");
        Environment.SetEnvironmentVariable("http_proxy", GameRun.TimeServer.Value);
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Run(1f);
    }
}

[CollectionDefinition("in-process")]
public class InProcessCollection : ICollectionFixture<InProcessGame>
{
}
