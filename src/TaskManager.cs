/*
 * Activates a random inactive task ten seconds after start and then every 20–40 seconds, playing a
 * sound when one activates; it also holds the progress and reward values that the shop changes.
 */
using UnityEngine;

public class TaskManager : MonoBehaviour
{
    [SerializeField] private AudioSource audio;

    [Header("Shop")]
    [SerializeField] private TaskObject[] tasks;

    public float maxProgress = 100;
    public float rewardMultiplier = 1f;

    private void Start() {
        Invoke("GenerateTask", 10f);
    }

    private void GenerateTask() {
        // If all 255 draws land on active tasks, nothing activates this round, but the next call
        // is still scheduled.
        int attempts = 255;
        int index = 0;

        do {
            index = Random.Range(0, tasks.Length);
            attempts--;
        } while (tasks[index].IsActive && attempts > 0); 

        if (!tasks[index].IsActive) {
            tasks[index].Activate();
            audio.Play();
        }

        Invoke("GenerateTask", Random.Range(20f, 40f));
    }
}
