/*
 * Spawns waves of enemies at random points on randomly chosen spawn planes. The first wave comes
 * shortly after load, and waves repeat every ten seconds, each 20% larger, until the game is
 * completed. Each enemy awards 100 points when its hit points drop below one.
 */
using UnityEngine;

public class EmenyManager : MonoBehaviour
{

    public EnemyController[] enemies;
    public GameObject[] spawnPlains; 
    public Game game;

    public float enemyDensity;
    public float minRange;
    public float maxRange;

    // Use this for initialization
    void Start()
    {
        Invoke("afterInit", 0.1f);
    }

    void afterInit()
    {
        spawnEnemy();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void spawnEnemy()
    {
        if (Game.isCompleated) return;
        // enemyDensity is a float, so a wave has ceil(density) enemies: density 2.4 runs i = 0, 1,
        // 2 and spawns three.
        for (int i = 0; i < enemyDensity; i++)
        {
            float x = Random.Range(-5f, 5f);
            float y = Random.Range(-5f, 5f);
            float oy = Random.Range(0f, 360f);
            float range = Random.Range(minRange, maxRange);
            if (x == 0 && y == 0)
            {
                x = 1f;
            }
            int plainNumber = Random.Range(0, spawnPlains.Length);
            Transform plain = spawnPlains[plainNumber].transform;
            // The ±5 offsets are scaled by the plane's x and z scale and then shifted to the
            // plane's position.
            x = x * plain.localScale.x + plain.position.x;
            y = y * plain.localScale.z + plain.position.z;
            Debug.Log("new enemy pos: " + x + ", " + y);

            Vector3 pos = new Vector3(x, plain.position.y, y);
             
            // Variety grows with the level: currentLevel 0–1 allows only type 0, 2–4 allows types
            // 0–1, and 5 allows types 0–2, capped at the array length.
            int level = 1 + (MApplication.instance.currentLevel + 1) / 3;
            if (level > enemies.Length) level = enemies.Length;
            int enemyType = Random.Range(0, level);
            EnemyController newEnemy = enemies[enemyType];

            newEnemy = (EnemyController)Instantiate(newEnemy, pos, Quaternion.Euler(0, oy, 0));
            newEnemy.addDamageEvent(delegate(float amount, float hpLeft)
            {
                if (hpLeft < 1f)
                {
                    game.addScore(100, newEnemy.transform.position);
                }


            });

            newEnemy.activateEnemy();
        }
        enemyDensity *= 1.2f;
        Invoke("spawnEnemy", 10f);
    }
}
