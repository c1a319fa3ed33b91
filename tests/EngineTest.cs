using System.IO;
using System.Reflection;
using FMODUnity;
using UnityEngine;
using Xunit;

// The stand-in engine is shared state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty title scene, builds the objects that it needs as a scene would,
// and reads what the game prints.
public abstract class EngineTest
{
    private readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        Engine.Reset();
        System.Console.SetOut(output);
    }

    // What was printed since the last call
    protected string Printed()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected static void PressSpace()
    {
        Engine.Press("<Keyboard>/space");
    }

    protected static GameManager NewGameManager(IntEventChannel channel)
    {
        return new GameObject("GameManager").AddComponent<GameManager>().Set("broadcastWinnerChannel", channel);
    }

    // Each event's path is event:/ and its field's name.
    protected static AudioManagerFmod NewFmod()
    {
        var fmod = new GameObject("AudioManagerFmod").AddComponent<AudioManagerFmod>();
        foreach (FieldInfo field in typeof(AudioManagerFmod).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            if (field.FieldType == typeof(EventReference))
            {
                field.SetValue(fmod, new EventReference { Path = "event:/" + field.Name });
            }
        }
        return fmod;
    }

    protected static GameUIManger NewRoundUI(IntEventChannel channel, float roundSeconds)
    {
        // The timer comes first, so that the timer text shows its value of the same frame.
        var timer = new GameObject("CountdownTimer").AddComponent<CountdownTimer>().Set("roundSeconds", roundSeconds);
        return new GameObject("GameUIManger").AddComponent<GameUIManger>().Wire().Set("countdownTimer", timer).Set("broadcastWinnerChannel", channel);
    }

    // Returns the transition's Animator; both win images start hidden.
    protected static Animator NewResult()
    {
        ResultScene_GameManager result = new GameObject("ResultScene_GameManager").AddComponent<ResultScene_GameManager>().Wire();
        result.playerZeroWinImage.SetActive(false);
        result.playerOneWinImage.SetActive(false);
        var transition = new GameObject("Transition");
        result.Set("transitionObject", transition);
        return transition.AddComponent<Animator>();
    }
}
