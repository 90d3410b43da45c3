/*
 * Spawns enemies on a timer through an ordered list of phases. Each Update, CheckPhases adds the
 * frame time, moves to the next phase once the current one's end time has passed, and reports
 * whether the phase's spawn interval has elapsed. Spawn then picks a resource name by weight,
 * loads and instantiates it, and places it at a random point on screen. Awake must build each
 * phase's weight dictionary before any spawn, and phases needs at least one entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnerScript : MonoBehaviour
{
    public SpawnPhase[] phases;

    private SpawnPhase activePhase;

    private float timePassed;

    private float timeSinceSpawnChance;

    private int currentIndex;

    void Awake()
    {
        timePassed = 0;
        timeSinceSpawnChance = 0;
        // Builds the name-to-weight dictionary once. Changing the chance fields later does not
        // affect spawning until PopulateContainer runs again.
        foreach (var p in phases)
        {
            p.PopulateContainer();
        }
    }

    [System.Serializable]
    public class SpawnPhase
    {
        public float secondsBetweenSpawn;
        public float startTimeInSeconds;
        public float endTimeInSeconds;
        [Range(0, 1)]
        public float blackHoleChance;
        [Range(0, 1)]
        public float paperPlaneChance;
        [Range(0, 1)]
        public float sharpenerChance;
        [Range(0, 1)]
        public float goofyPencilChance;
        [Range(0, 1)]
        public float staplerChance;
        [Range(0, 1)]
        public float paperBallChance;
        [Range(0, 1)]
        public float paperJetChance;
        [Range(0, 1)]
        public float rombieChance;
        [Range(0, 1)]
        public float hbPencilChance;
        [Range(0, 1)]
        public float highlighterChance;
        [Range(0, 1)]
        public float fountainPenChance;
        [Range(0, 1)]
        public float spiderChance;
        /// <summary>
        /// Weight for the entry with an empty name.
        /// </summary>
        [Range(0, 1)]
        public float nothingChance;

        public Dictionary<string, float> chanceContainer;

        public void PopulateContainer()
        {
            chanceContainer = new Dictionary<string, float>
            {
                {"BlackHole", blackHoleChance},
                {"PaperPlane", paperPlaneChance},
                {"Sharpener", sharpenerChance},
                {"VerticalPencil", goofyPencilChance},
                {"Stapler", staplerChance},
                {"PaperBall", paperBallChance},
                {"PaperJet", paperJetChance},
                {"Rombie", rombieChance},
                {"HorizontalPencil", hbPencilChance},
                {"Highlighter", highlighterChance},
                {"FountainPen", fountainPenChance},
                {"Spider" , spiderChance},
                {string.Empty, nothingChance}
            };
        }
    }

    private void Spawn()
    {
        // The interval restarts even when nothing spawns, so a failed load still waits a full
        // secondsBetweenSpawn before the next try.
        timeSinceSpawnChance = 0;
        if (activePhase != null)
        {
            if (activePhase.chanceContainer == null) {Debug.LogError("Chance container null");}
            if (activePhase.chanceContainer.Count == 0) { Debug.LogError("Phase empty"); return; }

            // Picks one resource name from the dictionary according to the weights.
            var prefab = Resources.Load(GenericSelector<string>.Select(activePhase.chanceContainer));
            if (prefab == null)
            {
                return;
            }

            // The as-cast gives null when the loaded asset is not a GameObject, and then no enemy
            // is placed.
            var enemy = Instantiate(prefab) as GameObject;

            if (enemy == null)
            {
                return;
            }

            PositionHelpers.SetRandom2DPositionWithinScreenBounds(enemy);

        }
        else
        {
            Debug.LogError("No active phase");
            return;
        }
    }

    public void ForceSpawn()
    {
        // Adds one more deltaTime to both timers and spawns regardless of the interval.
        CheckPhases();
        Spawn();
    }

    private bool CheckPhases()
    {
        timePassed += Time.deltaTime;
        timeSinceSpawnChance += Time.deltaTime;

        if (activePhase == null)
        {
            activePhase = phases[0];
        }
        else if (currentIndex != phases.Length - 1)
        {
            if (activePhase.endTimeInSeconds < timePassed)
            {
                currentIndex++;
                activePhase = phases[currentIndex];
            }
        }

        // With secondsBetweenSpawn = 2, this becomes true once 2 s have accumulated, and Spawn
        // then resets the count to 0.
        return timeSinceSpawnChance >= activePhase.secondsBetweenSpawn;
    }

    void Update()
    {
        if (CheckPhases()) {
            Spawn();
        }
    }
}
