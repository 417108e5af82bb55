/*
 * While PlayerUse.busyHandTimer is not positive, Attack sets attackTimer to 0.6, attacks, and
 * re-invokes itself every 0.02 s.
 */
using UnityEngine;

public class AttackJoystick : MonoBehaviour {
	public GameObject player;
	private PlayerUse playerUse;

	void Awake () {
		playerUse = player.GetComponent<PlayerUse>();
	}
	public void Attack () {
		if(playerUse.busyHandTimer<=0f){
			playerUse.attackTimer = 0.6f;
			Invoke("Attack",0.02f);
			playerUse.Attack();
		}
	}
}
