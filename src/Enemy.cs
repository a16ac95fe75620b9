using UnityEngine;

/// <summary>
/// Marks an object that EnemySpawn put in the scene as an enemy; it carries no behaviour of its own.
/// </summary>
public class Enemy : MonoBehaviour {
}
