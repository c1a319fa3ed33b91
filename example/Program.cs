// The start: plays Unity's part on the stand-in engine. Unity would load each scene from its file;
// here each scene's builder makes its objects and sets their serialized fields as the file would.
// The players' contest is not in this code, so each round's winner comes from the command line.
using System;
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityEngine.SceneManagement;

if (args.Length != 3 || !Array.TrueForAll(args, arg => int.TryParse(arg, out _)))
{
    Console.WriteLine("usage: dotnet run --project example -- <winner of round 1> <round 2> <round 3>");
    Console.WriteLine("each winner is 0 (pink) or 1 (blue); any other number is a round nobody won");
    return 1;
}
int[] winners = Array.ConvertAll(args, int.Parse);

const float RoundSeconds = 20f;
const float TextHideTime = 2f;
var winnerChannel = new IntEventChannel();
Animator transition = null;

// Title (build index 0)
Engine.Scenes[0] = () =>
{
    new GameObject("GameManager").AddComponent<GameManager>().Set("broadcastWinnerChannel", winnerChannel);
    var fmod = new GameObject("AudioManagerFmod").AddComponent<AudioManagerFmod>();
    foreach (string field in new[] { "bgmEvent", "startSound", "burstSound", "enlargeSound", "shrinkSound", "shelterSound", "tieSound", "blueWinSound", "pufferInflateSound", "redWinSound" })
    {
        fmod.Set(field, new EventReference { Path = "event:/" + field });
    }
    var title = new GameObject("TitleScene_GameManager").AddComponent<TitleScene_GameManager>().Wire();
    title.Set("transitionObject", Transition());
    title.bgmAudio.clip = new AudioClip { name = "Title Music" };
};

// A round (build index 1): every text, image, material, win image, instruction and background that
// GameUIManger names, and the arena
Engine.Scenes[1] = () =>
{
    // The timer comes first, so that the timer text shows its value of the same frame
    var timer = new GameObject("CountdownTimer").AddComponent<CountdownTimer>().Set("roundSeconds", RoundSeconds);
    var ui = new GameObject("GameUIManger").AddComponent<GameUIManger>().Wire();
    ui.Set("countdownTimer", timer).Set("broadcastWinnerChannel", winnerChannel).Set("textHideTime", TextHideTime);
    ui.roundText.text = "ROUND";

    // Walls round the arena, a shelter, a bubble spawner at its left edge and spike spawn points
    Box("Wall", 0f, 6f, 22f, 1f);
    Box("Wall", 0f, -6f, 22f, 1f);
    Box("Wall", -11f, 0f, 1f, 13f);
    Box("Wall", 11f, 0f, 1f, 13f);
    Box("Shelter", 6f, 3f, 2f, 1f);
    var bubble = new GameObject("Bubble");
    bubble.SetActive(false);
    bubble.AddComponent<Bubble>().Set("sprites", new[] { new Sprite { name = "pink bubble" }, new Sprite { name = "blue bubble" }, new Sprite { name = "poison bubble" } });
    new GameObject("BubbleSpawner").AddComponent<BubbleSpawner>().Set("bubbleObject", bubble).Set("spawnInterval", 1f).transform.position = new Vector3(-9f, 0f, 0f);
    GameObject spike = Box("Spike", 0f, 0f, 1f, 1f);
    spike.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "spike" };
    spike.SetActive(false);
    var spawnPoints = new List<Transform>();
    foreach (Vector3 point in new[] { new Vector3(-3f, 3f, 0f), new Vector3(2f, -3f, 0f), new Vector3(5f, 0f, 0f) })
    {
        spawnPoints.Add(new GameObject("Spike Spawn Point").transform);
        spawnPoints[spawnPoints.Count - 1].position = point;
    }
    new GameObject("SpikeSpawner").AddComponent<SpikeSpawner>().Set("spikePrefab", spike).Set("spawners", spawnPoints);
};

// Result (build index 2), its win images hidden until the script shows one
Engine.Scenes[2] = () =>
{
    var result = new GameObject("ResultScene_GameManager").AddComponent<ResultScene_GameManager>().Wire();
    result.playerZeroWinImage.SetActive(false);
    result.playerOneWinImage.SetActive(false);
    result.Set("transitionObject", Transition());
};

SceneManager.LoadScene(0);
Show(1f, "title");
// The transition animation, an asset, would load the next scene once spacePressed is set
if (!PressSpace())
{
    return 1;
}
for (int round = 0; round < 3; round++)
{
    SceneManager.LoadScene(1);
    Show(1f, $"round {round + 1}");
    Show(RoundSeconds - 1f, $"round {round + 1}, countdown at 0");
    Console.WriteLine($"winner of round {round + 1}: {winners[round]}");
    winnerChannel.Broadcast(winners[round]);
    Show(TextHideTime, "round result");
    Show(TextHideTime, "round result hidden");
}
SceneManager.LoadScene(2);
Show(1f, "result");
PressSpace();
return 0;

void Show(float seconds, string heading)
{
    Engine.Run(seconds);
    Console.WriteLine($"--- screen: {heading} ({Time.time} s) ---\n{Engine.Screen()}");
}

bool PressSpace()
{
    Engine.Press("<Keyboard>/space");
    Console.WriteLine($"space pressed; the transition's spacePressed: {transition.GetBool("spacePressed")}");
    return transition.GetBool("spacePressed");
}

GameObject Transition()
{
    var obj = new GameObject("Transition");
    transition = obj.AddComponent<Animator>();
    return obj;
}

GameObject Box(string tag, float x, float y, float width, float height)
{
    var obj = new GameObject(tag) { tag = tag };
    obj.AddComponent<BoxCollider2D>();
    obj.transform.position = new Vector3(x, y, 0f);
    obj.transform.localScale = new Vector3(width, height, 1f);
    return obj;
}
