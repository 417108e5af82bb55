// A stand-in for the Unity engine, not the engine itself: a NavMesh agent with no mesh, which
// walks in a straight line to its destination at its speed.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		bool hasDestination;
		Vector3 destination;

		public float speed = 3.5f;

		public void Move(Vector3 offset)
		{
			if (isActiveAndEnabled)
			{
				transform.position += offset;
			}
		}

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}

		/// <summary>A disabled agent forgets its path.</summary>
		internal override void EnabledChanged(bool value)
		{
			hasDestination = false;
		}

		internal override void Advance(float deltaTime)
		{
			if (isActiveAndEnabled && hasDestination)
			{
				Vector3 way = destination - transform.position;
				float step = speed * deltaTime;
				transform.position = way.magnitude <= step ? destination : transform.position + way.normalized * step;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only here so that `using UnityEngine.SceneManagement;` resolves; scenes are loaded with Engine.LoadScene.</summary>
	public static class SceneManager
	{
	}
}
