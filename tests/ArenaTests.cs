using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests : EngineTest
{
    private readonly IntEventChannel channel = new IntEventChannel();

    private GameObject NewBubblePrefab(float poisonousChance)
    {
        NewGameManager(channel);
        var prefab = new GameObject("Bubble");
        // The prefab stays inactive so it never runs itself, while the copies Instantiate makes
        // are active.
        prefab.SetActive(false);
        prefab.AddComponent<Bubble>().Set("poisonousChance", poisonousChance).Set("_sizeBuf", 0.2f)
            .Set("sprites", new[] { new Sprite { name = "pink" }, new Sprite { name = "blue" }, new Sprite { name = "poison" } });
        return prefab;
    }

    // A spawner at (x, 0) whose first bubble has started; returns that bubble.
    private static Bubble Spawn(GameObject prefab, float x, float spawnInterval = 100f)
    {
        new GameObject("BubbleSpawner").AddComponent<BubbleSpawner>().Set("bubbleObject", prefab).Set("spawnInterval", spawnInterval)
            .Set("initSpeed", 3f).transform.position = new Vector3(x, 0f, 0f);
        // Objects made during a frame join only the next frame's component list, so the second
        // frame wakes and starts a bubble spawned in the first.
        Engine.Frame();
        Engine.Frame();
        // Objects are listed in the order they were made, so Last is the newest bubble even when
        // earlier spawners' bubbles remain.
        return Object.FindObjectsOfType<Bubble>().Last();
    }

    [Fact]
    public void BubbleSpawnerSpawnsAtOnceAndEachIntervalBubblesThatMoveInward()
    {
        Bubble bubble = Spawn(NewBubblePrefab(0.33f), -5f, 1f);

        Assert.Single(Object.FindObjectsOfType<Bubble>());
        Assert.Equal(3f, bubble.Speed);
        Assert.InRange(bubble.Id, 0, 1);
        Assert.Equal(new[] { "pink", "blue" }[bubble.Id], bubble.GetComponent<SpriteRenderer>().sprite.name);
        Engine.Run(1f);
        Assert.Equal(2, Object.FindObjectsOfType<Bubble>().Length);
        // Moving inward at speed 3 for about 1 s from near x = -5 puts the bubble near -2; the
        // range allows for the frames before and after.
        Assert.InRange(bubble.transform.position.x, -3f, -1.9f);
    }

    [Fact]
    public void ABubbleIsGoneOnMeetingAWallSpikeOrShelterAndBubblesMeetingChangeCourse()
    {
        GameObject prefab = NewBubblePrefab(0f);
        // Each pass adds 10, giving spawners at 20, 30 and 40, so no pass's box meets another
        // pass's bubble.
        float x = 10f;
        foreach (string tag in new[] { "Wall", "Spike", "Shelter" })
        {
            Bubble bubble = Spawn(prefab, x += 10f);
            var box = new GameObject(tag) { tag = tag };
            box.AddComponent<BoxCollider2D>();
            box.transform.position = bubble.transform.position;
            Engine.Frame();
            // A destroyed object compares equal to null, so this checks the bubble was destroyed.
            Assert.True(bubble == null, tag);
        }

        Bubble first = Spawn(prefab, -5f);
        // A half-unit offset puts the second bubble's box over the first, so the next frame brings
        // them into contact.
        Spawn(prefab, 5f).transform.position = first.transform.position + new Vector3(0.5f, 0.5f, 0f);
        Vector3 before = first.transform.position;
        Engine.Frame();
        Vector3 meeting = first.transform.position;
        Engine.Frame();
        Vector3 stepBefore = meeting - before, stepAfter = first.transform.position - meeting;
        Assert.True(first != null);
        // Only x and y are compared, as the course change is in the plane.
        Assert.NotEqual((stepBefore.x, stepBefore.y), (stepAfter.x, stepAfter.y));
    }

    [Fact]
    public void OnlyRoundIndex2MakesPoisonousBubbles()
    {
        GameObject prefab = NewBubblePrefab(1f);
        for (int round = 0; round < 3; round++)
        {
            Bubble bubble = Spawn(prefab, 0f);
            string sprite = bubble.GetComponent<SpriteRenderer>().sprite.name;
            Assert.Equal(round == 2 ? (-1, "poison", -0.2f) : (bubble.Id, new[] { "pink", "blue" }[bubble.Id], 0.2f), (bubble.Id, sprite, bubble.SizeBuf));
            // Recording a winner advances GameManager's round for the next pass's bubble.
            channel.Broadcast(0);
        }
    }

    [Fact]
    public void SpikeSpawnerPlacesASpikeEachIntervalThatIsGoneAfterItsLifetime()
    {
        var prefab = new GameObject("Spike") { tag = "Spike" };
        prefab.SetActive(false);
        var points = new List<Transform> { new GameObject("A").transform, new GameObject("B").transform };
        points[1].position = new Vector3(3f, 2f, 0f);
        new GameObject("SpikeSpawner").AddComponent<SpikeSpawner>().Set("spikePrefab", prefab).Set("spawners", points)
            .Set("spawnInterval", 1f).Set("spikeLifetime", 1.5f);
        Transform[] Spikes() => Object.FindObjectsOfType<Transform>().Where(t => t.CompareTag("Spike")).ToArray();

        // The first spike appears in the first frame, around t = 1/64 s.
        Engine.Frame();
        Transform spike = Assert.Single(Spikes());
        Assert.Contains(spike.position, points.Select(p => p.position));
        // The size is random between 0.5 and 1.5 on x, copied to y, with z left at 1.
        Assert.InRange(spike.localScale.x, 0.5f, 1.5f);
        Assert.Equal((spike.localScale.x, 1f), (spike.localScale.y, spike.localScale.z));
        Engine.Run(1f);
        Assert.Equal(2, Spikes().Length);
        // About 1.5 s after it appeared, the first spike's lifetime is over, leaving only the
        // second.
        Engine.Run(0.5f);
        Assert.Single(Spikes());
    }

    [Fact]
    public void SpikeSpawnerWithNoSpawnPointsOnlyWarns()
    {
        new GameObject("SpikeSpawner").AddComponent<SpikeSpawner>().Set("spikePrefab", new GameObject("Spike")).Set("spawners", new List<Transform>());
        Engine.Run(3f);
        Assert.Contains("Warning: No spawners assigned to SpikeSpawner script!", Printed());
        // No clone ever appears on the screen.
        Assert.DoesNotContain("Clone", Engine.Screen());
    }
}
