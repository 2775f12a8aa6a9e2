/*
 * Moves a car with its NavMesh agent and polls every 0.1 s; each time the agent has no path,
 * CarManager gives it a new destination.
 */
using UnityEngine;
using UnityEngine.AI;

public class Car : MonoBehaviour {
	public CarManager carManager;

	[SerializeField] private NavMeshAgent agent;

	private void Start() {
		CheckForArrival();
	}

	public void GoToPlace(Vector3 position) {
		agent.SetDestination(position);
	}

	private void CheckForArrival() {
		if (!agent.hasPath) {
			carManager.Arrived(this);
		}

		Invoke("CheckForArrival", 0.1f);
	}
}
