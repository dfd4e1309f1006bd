/*
 * Sprays boiling-water particles for one wave. On activation, a coroutine turns on the spawn
 * points and releases maxParticles particles at spawnRate per second, each placed at a random
 * spawn point. The particles share EffectiveDamage evenly. The coroutine then hides the spawn
 * points, rests for restTime and calls Finish. TryFinishNow cuts the wave short at any point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMod;


public class LiquidBall : PeriodicBall
{
    [SerializeField]
    private List<SpawnPoint> spawnPoints = new List<SpawnPoint>();
    [Header("LiquidBall")]
    [SerializeField]
    private BoiledWaterParticle liquidParticlePrototype;
    [SerializeField]
    private RandomFloat maxLifeTimeRange = new RandomFloat(1, 2);
    [SerializeField]
    private int maxParticles;
    [SerializeField]
    private float spawnRate;
    [SerializeField]
    private float restTime = 1;

    private GeneralPool generalPool;

    [Serializable]
    private struct SpawnPoint
    {
        public Transform transform;
        public float radius;
    }

    protected override void Init()
    {
        base.Init();
        generalPool = Entry.Instance.GeneralPool;
        generalPool.TryPushPrototype(liquidParticlePrototype);
    }

    protected override void OnActivate()
    {
        base.OnActivate();
        StartCoroutine(SpawnParticles());
    }


    private IEnumerator SpawnParticles()
    {
        foreach (var spawnPoint in spawnPoints)
        {
            spawnPoint.transform.gameObject.SetActive(true);
        }

        float deltaTime = 0;
        // For example, 60 damage over 30 particles gives 2 per particle; with maxParticles at 0
        // the loop never runs.
        double damageEach = EffectiveDamage / maxParticles;
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        int spawnedParticlesCount = 0;
        while (spawnedParticlesCount < maxParticles)
        {
            deltaTime += Time.deltaTime;
            // Time builds up until it covers whole particles: at spawnRate 50 and a 0.05 s frame,
            // 2.5 becomes 2 particles, and the count is capped by how many are still left.
            int particlesToSpawnCount = Mathf.Min((int)(spawnRate * deltaTime), maxParticles - spawnedParticlesCount);
            if (particlesToSpawnCount > 0)
            {
                for (int i = 0; i < particlesToSpawnCount; i++)
                {
                    SpawnSingleParticle(damageEach);
                }
                spawnedParticlesCount += particlesToSpawnCount;
                // Only the time of the spawned particles is used up, so the leftover carries over
                // to the next spawn.
                deltaTime -= particlesToSpawnCount / spawnRate;
            }
            // Checked after each frame's spawning, so turning the ball off stops the spray early,
            // but the rest and Finish below still run.
            if (!playerData.IsBallEnable(BallId))
            {
                break;
            }
            yield return null;
        }

        foreach (var spawnPoint in spawnPoints)
        {
            spawnPoint.transform.gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(restTime);
        Finish();
    }


    public void TryFinishNow()
    {
        // Returns when no wave is running, so Finish is never called outside a wave.
        if (!IsBallActive)
        {
            return;
        }

        // The spray is stopped, as AcidRain's TryFinishNow does, so it neither spawns on nor
        // finishes a second time.
        StopAllCoroutines();
        foreach (var spawnPoint in spawnPoints)
        {
            spawnPoint.transform.gameObject.SetActive(false);
        }

        Finish();
    }

    private void SpawnSingleParticle(double damage)
    {
        BoiledWaterParticle particle = generalPool.TakeInstance(liquidParticlePrototype.PrototypeId, true) as BoiledWaterParticle;
        // maxLifeTimeRange is passed where a float lifetime is expected.
        particle.StartWith(maxLifeTimeRange, damage);
        SpawnPoint spawnPoint = spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Count)];
        // The particle lands at a random point within the spawn point's radius.
        particle.transform.position = spawnPoint.transform.position + (Vector3)UnityEngine.Random.insideUnitCircle * spawnPoint.radius;
    }
}
