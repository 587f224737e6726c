/*
 * Fills a pool with 50 birds at Start. From then on, every 6 seconds it reuses one bird at a
 * randomly chosen spawn point's position and rotation.
 */
using UnityEngine;
using WelneRo.Patterns;

namespace GateDefence
{
    public class BirdSpawner : MonoBehaviour
    {
        [SerializeField]
        GameObject bird;

        [SerializeField]
        Transform[] spawnPoints;

        void Start()
        {
            PoolManager.instance.CreatePool(bird, 50);

            InvokeRepeating("SpawnBird", 0, 6f);
        }

        void SpawnBird()
        {
            // The integer Random.Range excludes its upper bound, so any non-empty spawnPoints
            // array yields a valid index.
            int random = Random.Range(0, spawnPoints.Length);
            PoolManager.instance.ReuseObject(bird, spawnPoints[random].position, spawnPoints[random].rotation);
        }
    }
}
