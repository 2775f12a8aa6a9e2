/*
 * Holds the unassigned contender pool and the list of registered teams, and draws the pool as a
 * three-column grid of EmployeeCard instances. Cards are built when the team panel is active,
 * removed when it is not, and rebuilt through RefreshEmployees whenever a drag changes the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskforceManager : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Canvas canvas;

    [Space]
    [SerializeField] private GameObject taskForcesObject;
    [SerializeField] private Transform employeesContent;
    [SerializeField] private GameObject p_employeeCard;

    public void ToggleTaskForces()
    {
        // Acts on the panel's current state: an active panel gets cards built for the whole pool,
        // and an inactive one has them removed.
        if (taskForcesObject.activeSelf)
        {
            AddEmployeeCards();
        }
        else
        {
            DestroyEmployeeCards();
        }
    }
    private void AddEmployeeCards()
    {
        foreach (ContenderData employee in employees)
        {
            AddEmployee(employee);
        }
    }
    private void DestroyEmployeeCards()
    {
        // Children are copied to a list first so that detaching them does not change the transform
        // while it is being iterated. SetParent(null) removes them at once, while Destroy takes
        // effect later, so RefreshEmployees rebuilds against a childCount of zero.
        List<Transform> children = new List<Transform>();

        foreach (Transform child in employeesContent)
        {
            children.Add(child); 
        }

        foreach (Transform child in children)
        {
            child.SetParent(null);
            Destroy(child.gameObject);
        }
    }

    private void AddEmployee(ContenderData data)
    {
        var newCard = Instantiate(p_employeeCard).GetComponent<RectTransform>();
        newCard.localScale *= canvas.scaleFactor;

        int totalChildren = employeesContent.childCount;

        int xpos = 0, ypos;

        // Cards fill rows of three. With three existing children, the fourth card goes to x -190,
        // and its row gives y = -150 - 1*260 = -410.
        switch (totalChildren % 3)
        {
            case 0:
                xpos = -190;
                break;
            case 1:
                xpos = 0;
                break;
            case 2:
                xpos = 190;
                break;
        }

        ypos = -150 - ((totalChildren / 3) * 260);

        newCard.transform.SetParent(employeesContent);
        newCard.anchoredPosition = new Vector3(xpos, ypos, 0);

        newCard.GetComponent<EmployeeCard>().SetStats(data);
    }

    public void RefreshEmployees()
    {
        DestroyEmployeeCards();
        AddEmployeeCards();
    }

    public List<ContenderData> employees = new List<ContenderData>();
    public List<TaskForceData> taskForces = new List<TaskForceData>();

    void Update()
    {
        // Pressing 1 logs the names of the members of the first registered team.
        if (Input.GetKeyDown(KeyCode.Alpha1) && taskForces.Count > 0)
        {
            foreach (ContenderData contender in taskForces[0].employees)
            {
                Debug.Log(contender.lastname + " " + contender.firstname);
            }
        }
    }
}
