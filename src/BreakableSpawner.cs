using UnityEngine;

/// <summary>
/// The world's breakable spawn points. Each holds its breakable as child 0 until it is broken,
/// which is how SaveLoad tells the broken ones.
/// </summary>
public class BreakableSpawner : MonoBehaviour {

	public GameObject[] breakablesSpawns = new GameObject[197];
}
