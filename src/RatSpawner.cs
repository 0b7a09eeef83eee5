using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns rats at one fixed point: a first burst plus a steady repeating spawn.
/// </summary>
public class RatSpawner : MonoBehaviour
{
    public GameObject ratPrefab; // Assign your rat prefab in the Inspector
    public Vector3 spawnPosition = new Vector3(3, 0, 5); // Position where rats spawn (adjust as needed)
    public float spawnInterval = 6f; // Time interval for the repeating spawn
    public int initialSpawnCount = 5; // Number of rats to spawn initially
    public float initialSpawnDelay = 1f; // Delay between initial spawns

    private List<GameObject> spawnedRats = new List<GameObject>(); // Track all spawned rats

    /// <summary>
    /// The burst and the repeating spawn overlap, so a rat also appears at time zero beside the
    /// first burst rat.
    /// </summary>
    void Start()
    {
        // Start the coroutine to spawn the initial rats with a delay between each
        StartCoroutine(SpawnInitialRatsWithDelay());

        // Start the repeating spawn function right away
        InvokeRepeating("SpawnRat", 0f, spawnInterval);
    }

    void Update()
    {
        // Rat movement logic is handled by RatMovement script
    }

    // Coroutine to spawn the rats with a delay between each
    private System.Collections.IEnumerator SpawnInitialRatsWithDelay()
    {
        // Zero or a negative count spawns no initial rats.
        for (int i = 0; i < initialSpawnCount; i++)
        {
            SpawnRat(); // Spawn a rat
            // Wait for the specified initialSpawnDelay before spawning the next rat
            yield return new WaitForSeconds(initialSpawnDelay);
        }
    }

    // Method to spawn a new rat at the spawn position
    void SpawnRat()
    {
        if (ratPrefab != null)
        {
            // Instantiate (spawn) the rat at the spawn point
            GameObject rat = Instantiate(ratPrefab, spawnPosition, Quaternion.identity);

            // Add the spawned rat to the list of rats
            spawnedRats.Add(rat);

            // Add movement script to the rat
            rat.AddComponent<RatMovement>();

            // Add a trigger collider for interaction with the mouse
            BoxCollider collider = rat.AddComponent<BoxCollider>();
            // A trigger reports mouse and overlap events without physically pushing other
            // colliders.
            collider.isTrigger = true;
        }
        else
        {
            Debug.LogError("Rat prefab is not assigned in the Inspector!");
        }
    }
}
