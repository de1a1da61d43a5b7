/*
 * Spawns one beastPrefab copy per frame at a random spot around the spawner until maxBeasts have
 * been made; startOver zeroes the count so spawning resumes.
 */
using UnityEngine;

public class SpawnScript : MonoBehaviour {
    private int currentBeasts;
    public GameObject beastPrefab;
    public int maxBeasts = 500;
    public float spawnRange = 100f;

    // Use this for initialization
    void Start () 
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (currentBeasts < maxBeasts)
        {
            currentBeasts += 1;

            // X and Z each come from -spawnRange to spawnRange, giving a square: with 100 it is
            // 200 by 200 units, at the spawner's height.
            Vector3 randomPosition = new Vector3(UnityEngine.Random.Range(-spawnRange, spawnRange), 0f, UnityEngine.Random.Range(-spawnRange, spawnRange));
            randomPosition = transform.position + randomPosition;
                 
            Instantiate(beastPrefab, randomPosition, Quaternion.identity);   
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 5f);
        Gizmos.DrawWireSphere(transform.position, spawnRange);
    }

    public void startOver()
    {
        currentBeasts = 0;
    }
}
