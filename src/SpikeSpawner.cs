/*
 * Every spawnInterval seconds, places a spike at one of the listed spawner transforms, picked at
 * random. Each spike gets a random uniform size and is destroyed spikeLifetime seconds after it
 * appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpikeSpawner : MonoBehaviour
{
    [SerializeField] private GameObject spikePrefab;

    [SerializeField] private List<Transform> spawners;

    [SerializeField] private float spawnInterval = 2f;
    [SerializeField] private float spikeLifetime = 5f;

    private void Start()
    {
        StartCoroutine(SpawnSpikes());
    }

    private IEnumerator SpawnSpikes()
    {
        while (true)
        {
            SpawnSpikeAtRandomSpawner();
            yield return new WaitForSeconds(spawnInterval);
        }
    }

    private void SpawnSpikeAtRandomSpawner()
    {
        // With an empty list, each tick logs a warning and spawns nothing, but the loop keeps
        // running.
        if (spawners.Count == 0)
        {
            Debug.LogWarning("No spawners assigned to SpikeSpawner script!");
            return;
        }

        // The integer overload of Random.Range excludes its maximum, so the index runs from 0 to
        // Count-1.
        Transform randomSpawner = spawners[Random.Range(0, spawners.Count)];
        GameObject spike = Instantiate(spikePrefab, randomSpawner.position, Quaternion.identity);

        // Set initial scale
        float scale = Random.Range(0.5f, 1.5f);
        // The float range includes both ends. A roll of 1.2 gives a scale of (1.2, 1.2, 1).
        spike.transform.localScale = new Vector3(scale, scale, 1f); // Keep the z-axis scale constant

        // The delayed Destroy removes the spike after spikeLifetime seconds, 5 by default,
        // whatever else happens to it.
        Destroy(spike, spikeLifetime);
    }
}
