/*
 * UI card for one team: it creates the team's TaskForceData, registers it with TaskforceManager,
 * copies the name from its input field and toggles a working indicator.
 */
using TMPro;
using UnityEngine;

public class TaskForceCard : MonoBehaviour
{
    [SerializeField] private TMP_InputField taskforceNameInput;
    [SerializeField] private TaskforceManager taskforceManager;
    [SerializeField] private GameObject workingImage;

    public TaskForceData taskForceData;

    void Start()
    {
        // Registration order fixes the team's index in taskForces, which TaskObject cycles through
        // and uses to look the team up again.
        taskForceData = new TaskForceData(this);
        taskforceManager.taskForces.Add(taskForceData);
    }

    public void AddEmployee(ContenderData data)
    {
        taskForceData.employees.Add(data);
    }

    public void ChangeTaskforceName()
    {
        taskForceData.taskforceName = taskforceNameInput.text;
    }

    public void EnableWorking()
    {
        workingImage.SetActive(true);
    }
    public void DisableWorking()
    {
        workingImage.SetActive(false);
    }
}
