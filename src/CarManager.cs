/*
 * Sends an arrived car to the position of a randomly chosen place.
 */
using UnityEngine;

public class CarManager : MonoBehaviour{
	[SerializeField] private Transform[] places;

	public void Arrived(Car car) {
		car.GoToPlace(places[Random.Range(0, places.Length)].position);
	}
}
