/*
 * Spawns a bubble at this object's position every spawnInterval seconds, gives it initSpeed and
 * assigns it id 0 or 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleSpawner : MonoBehaviour
{
    [SerializeField] private GameObject bubbleObject;
    [SerializeField] private float spawnInterval = 2f;
    [SerializeField] private float initSpeed = 2f;

    private void Start()
    {
        // Start spawning bubbles
        StartCoroutine(SpawnBubbles());
    }

    private IEnumerator SpawnBubbles()
    {
        // The first bubble appears as soon as Start runs. The loop then continues until the
        // coroutine stops with this object.
        while (true)
        {
            // Spawn a bubble
            SpawnBubble();

            // Wait for the specified interval
            yield return new WaitForSeconds(spawnInterval);
        }
    }

    private void SpawnBubble()
    {
        var bubble = Instantiate(bubbleObject, transform.position, Quaternion.identity).GetComponent<Bubble>();
        if (bubble != null)
        {
            bubble.Speed = initSpeed;
            // The integer overload of Random.Range excludes its maximum, so the id is 0 or 1.
            bubble.AssignId(UnityEngine.Random.Range(0, 2));
        }
    }
}
