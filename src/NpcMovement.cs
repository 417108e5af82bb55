using UnityEngine;

/// <summary>
/// Makes an NPC wander around its spawn point. Every 10 to 15 seconds it picks a random point
/// within ±5 units on x and z (at the spawn height), and the NavMeshAgent steers there. It plays
/// Run while more than 0.5 units away and Idle otherwise.
/// </summary>
public class NpcMovement : MonoBehaviour {

	private UnityEngine.AI.NavMeshAgent navMeshAgent;

	private Vector3 spawnPosition;
	private Vector3 newPosition;

	private float changePositionTimer;

	//-----------------

	void Awake () {
		navMeshAgent=GetComponent<UnityEngine.AI.NavMeshAgent>();
		spawnPosition=transform.position;
		// Until the first timer runs out, the destination is the spawn point itself.
		newPosition=spawnPosition;
		changePositionTimer=Random.Range(10.0f,15.0f);
	}

	void Update () {
		
		changePositionTimer-=Time.deltaTime;

		if(changePositionTimer<0){
			newPosition=new Vector3(spawnPosition.x+Random.Range(-5.0f,5.0f), spawnPosition.y, spawnPosition.z+Random.Range(-5.0f,5.0f));
			changePositionTimer=Random.Range(10.0f,15.0f);
		}

		// The destination is sent every frame, even when it has not changed.
		navMeshAgent.SetDestination(newPosition);

		// For example, a new point 3 units away plays Run until the NPC is within 0.5 units; the
		// distance includes height.
		if(Vector3.Distance(transform.position,newPosition)>0.5f){
			GetComponent<Animation>().Play("Run");
		}else{
			GetComponent<Animation>().Play("Idle");
		}
	}
}
