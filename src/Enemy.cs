/*
 * Declares the serializable data shapes that enemy scripts share: stat blocks, attack entries and
 * spawn entries, plus the element and attack-style enums.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    [System.Serializable]
    public struct Data
    {
        public int questID;
        public enemyElements enemyElement;
        public string enemyName;
        public enemyTypes enemyType;
        public int enemyLevel;
        public float enemyHealthAmount;
        public int enemyHealthLimit;
        public int enemyAttackAmount;
        public int enemyDefenceAmount;
        public int enemyReflectPercent;
        public int enemyExperienceAmount;
        public int enemyGoldAmount;
        public int enemyID;
    }

    /// <summary>
    /// One attack option: an entry with a shotObject is ranged and one without is close, and
    /// EnemyAttack only carries out entries that match the enemy's type.
    /// </summary>
    [System.Serializable]
    public struct Attacks
    {
        public GameObject shotObject;
        public Transform shotPosition;
        public int damageAmount;
        public float attackTime;
        /// <summary>
        /// Compared in list order against a single Random.value roll, so rates act as rising
        /// thresholds: with 0.5 and then 0.8, a roll of 0.6 picks the second entry.
        /// </summary>
        public float attackChanceRate;
        public string attackAnimation;
        public AudioSource attackSound;
    }

    [System.Serializable]
    public struct Spawns
    {
        public int enemyID;
        /// <summary>
        /// EnemySpawner uses this rate the same way, as a threshold tested in list order.
        /// </summary>
        public float enemyChanceRate;
    }

    [System.Serializable]
    public enum enemyElements
    {
        none,
        fire,
        water,
        earth,
        dark,
        light
    }

    public enum enemyTypes
    {
        close,
        range
    }
}
