using UnityEngine;
using UnityEngine.UI;

public class DifficultyManager : MonoBehaviour{
	public int minPassScore;
	public int maxPassScore;
	
	/// <summary>
	/// Each entry is (seconds until the next step, minPassScore, maxPassScore).
	/// </summary>
	private (int, int, int)[] scores;
	private int currentIndex;

    private void Start() {
		scores = new (int, int, int)[]{ 
			(400, 1, 1),
			(400, 2, 4),
			(500, 5, 6),
			(500, 6, 9),
			(500, 7, 12),
		};

		// Applies the first row right away; later rows follow on timers.
		IncreaseDifficulty();
	}

	private void IncreaseDifficulty() {
		minPassScore = scores[currentIndex].Item2;
		maxPassScore = scores[currentIndex].Item3;
		currentIndex++;

		// The delay comes from the row after the one just applied, e.g. after row 0 the wait is
		// 400 s before row 1. After the last row no step follows, so it stays in force.
		if (currentIndex < scores.Length) {
			Invoke("IncreaseDifficulty", scores[currentIndex].Item1);
		}
	}
}
