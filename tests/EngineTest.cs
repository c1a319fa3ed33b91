using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine is shared state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty title scene and reads what the game prints.
public abstract class EngineTest
{
    protected readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        Engine.Reset();
        Console.SetOut(output);
    }

    protected static GameManager NewGameManager(IntEventChannel channel)
    {
        return new GameObject("GameManager").AddComponent<GameManager>().Set("broadcastWinnerChannel", channel);
    }
}
