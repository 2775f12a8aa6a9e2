/*
 * Describes one task: a title, a description, its strength and weakness labels, and a reward range
 * from minReward to maxReward.
 */
using UnityEngine;

public class TaskData
{
	public string title;
	public string description;

	public string[] strengths;
	public string[] weaknesses;

	public int minReward;
	public int maxReward;

    public TaskData(string title, string description, string[] strengths, string[] weaknesses, int minReward, int maxReward) {
        this.title = title;
        this.description = description;
        this.strengths = strengths;
        this.weaknesses = weaknesses;
        this.minReward = minReward;
        this.maxReward = maxReward;
    }
}
