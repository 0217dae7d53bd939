using System.Collections.Generic;
using UnityEngine;

public class LevelRandomizer : MonoBehaviour
{
    public List<Transform> spawnPoints;
    public List<Transform> bowlPoints;
    public List<GameObject> sittablePrefabs;
    public GameObject bowlPrefab;
    private List<Vector3> usedSpawns;

    // Start is called before the first frame update
    void Start()
    {
        // One prefab is picked per level, and every seat spawn uses that same prefab.
        int rng = Random.Range(0, sittablePrefabs.Count);
        // Instantiate seats with selected prefab
        foreach (Transform spot in spawnPoints)
        {
            Instantiate(sittablePrefabs[rng], spot.position, Quaternion.identity);
        }

        // Instantiate water bowl at random location
        rng = Random.Range(0, bowlPoints.Count);
        // This bowl stays water because isFoodBowl defaults to false. Its point is removed so the
        // food bowl cannot land on it, which means at least two bowl points are needed.
        Instantiate(bowlPrefab, bowlPoints[rng].position, Quaternion.identity);
        // Remove location from list
        bowlPoints.RemoveAt(rng);

        // Instantiate food bowl at random location
        rng = Random.Range(0, bowlPoints.Count);
        var foodBowl = Instantiate(bowlPrefab, bowlPoints[rng].position, Quaternion.identity).GetComponent<Bowl>();
        // Set to type food
        foodBowl.isFoodBowl = true;
    }
}
