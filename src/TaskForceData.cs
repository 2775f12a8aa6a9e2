/*
 * One taskforce: its UI card, a name defaulting to "Unnamed taskforce", a working flag and an
 * employee list that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskForceData{
	public bool isWorking;
	public TaskForceCard taskforceCard;
	public string taskforceName = "Unnamed taskforce";
	public List<ContenderData> employees = new List<ContenderData>();

	public TaskForceData(TaskForceCard taskforceCard) {
		this.taskforceCard = taskforceCard;
	}
}
