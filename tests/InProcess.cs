using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's data and player state loaded in this process, as GameManager.GameStart loads them,
/// on a save file of its own. Tests that use it share the game's singletons, so they run one at
/// a time in this collection.
/// </summary>
public sealed class InProcessGame
{
    public InProcessGame()
    {
        Engine.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "inprocess-" + Guid.NewGuid().ToString("N") + ".txt");
        new GameManager();
        new GameObject("SoundManager").AddComponent<PlaySoundManager>();
        new GameObject("SdkManager").AddComponent<SDKManager>();
        NumericalFormula.GetPool();
        Singletons<DataModuleManger>.Instance.RegisterDataModule();
        Singletons<Playerinfo>.Instance.Init();
    }
}

[CollectionDefinition("in-process")]
public class InProcessCollection : ICollectionFixture<InProcessGame>
{
}
