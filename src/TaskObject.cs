/*
 * A world task marker that runs one cycle at a time. Activate picks a random task and pass score,
 * shows the marker and schedules Die after timeToDie seconds. The player opens the canvas, picks a
 * team with ChangeTaskforce, and Launch starts the work, which cancels the timeout. Update then
 * fills the progress slider, and EndProgress scores the team and prepares the finish canvas.
 * ClaimRewards pays out, frees the team and resets the state, and Die reaches the same reset after
 * a money penalty. currentIndex links the chosen team from selection through to payout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TaskObject : MonoBehaviour
{
    /// <summary>
    /// Filled by subclasses in their Start; SetTask picks an entry uniformly at random.
    /// </summary>
    protected List<TaskData> tasks = new List<TaskData>();
    protected List<(string, int)> events = new List<(string, int)>();

    [Header("Statistics")]
    [SerializeField] private int minPassScore = 3;
    [SerializeField] private int maxPassScore = 12;
    private int passScore;

    [SerializeField] private float timeToDie = 60f;

    [Space]
    [Header("Progress bar")]
    [SerializeField] private float maxProgress = 100f;
    [SerializeField] private float progressPerSec = 5f;

    [Space]
    [Header("TaskMark")]
    [SerializeField] private Transform taskMark;
    [SerializeField] private float increasedSize;

    [Space]
    [Header("Colors")]
    [SerializeField] private Color normalColor = Color.white;
    [SerializeField] private Color progressColor = new Color(0.17f, 0.64f, 1f);
    [SerializeField] private Color finishedColor = Color.green;

    [Space]
    [Header("References")]
    [SerializeField] private MonoPlayer player;
    [SerializeField] private TaskforceManager taskforceManager;

    [Space]
    [SerializeField] private GameObject taskCanvas;
    private TMP_Text taskCanvasTitleText;
    private TMP_Text taskCanvasDescriptionText;
    private TMP_Text taskforceNameText;
    /// <summary>
    /// Index into taskforceManager.taskForces; -1 means no team has been chosen.
    /// </summary>
    int currentIndex = -1;

    [SerializeField] private GameObject finishCanvas;
    private TMP_Text finishCanvasDescription;

    [SerializeField] private Slider progressSlider;
    [SerializeField] private Outline outline;

    private PlayerTaskSelector playerTaskSelector;
    private TaskManager taskManager;
    private DifficultyManager difficultyManager;

    private TaskData currentTask;
    private int reward;

    /// <summary>
    /// isInProgress gates Update, and isFinished makes OpenCanvas show the finish canvas instead of
    /// the task canvas.
    /// </summary>
    private bool isInProgress;
    private bool isFinished;
    private bool isActive;
    public bool IsActive => isActive;
    private bool isInteractable;
    public bool IsInteractable => isInteractable;


    void Awake()
    {
        playerTaskSelector = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerTaskSelector>();
        taskManager = GameObject.FindGameObjectWithTag("TaskManager").GetComponent<TaskManager>();
        difficultyManager = GameObject.FindGameObjectWithTag("DifficultyManager").GetComponent<DifficultyManager>();

        taskCanvasTitleText = taskCanvas.transform.Find("Background").Find("Title").GetComponent<TMP_Text>();
        taskCanvasDescriptionText = taskCanvas.transform.Find("Background").Find("Description").GetComponent<TMP_Text>();
        taskforceNameText = taskCanvas.transform.Find("Background").Find("Choose taskforce").GetChild(0).GetComponent<TMP_Text>();
        finishCanvasDescription = finishCanvas.transform.Find("Background").Find("Description").GetComponent<TMP_Text>();
    }

    public void Activate()
    {
        SetTask();

        isActive = true;
        isInteractable = true;

        outline.enabled = true;
        
        taskMark.gameObject.SetActive(true);
        // Die runs after timeToDie seconds unless StartProgress cancels it with CancelInvoke
        // first.
        Invoke(nameof(Die), timeToDie);
    }
    private void SetTask()
    {
        TaskData task = tasks[UnityEngine.Random.Range(0, tasks.Count)];

        // passScore is an int, so this uses the integer overload, whose upper bound is exclusive.
        // The +1 makes maxPassScore reachable, so bounds of 3 and 12 give 3 through 12.
        passScore = UnityEngine.Random.Range(difficultyManager.minPassScore, difficultyManager.maxPassScore + 1);

        taskCanvasTitleText.text = task.title;
        taskCanvasDescriptionText.text = task.description;

        currentTask = task;
    }
    public void Deactivate()
    {
        isActive = false;

        outline.enabled = false;

        taskMark.gameObject.SetActive(false);
    }
    public void IncreaseSize()
    {
        taskMark.localScale = new Vector3(increasedSize, increasedSize, increasedSize);
    }
    public void DecreaseSize()
    {
        taskMark.localScale = Vector3.one;
    }

    public void OpenCanvas()
    {
        playerTaskSelector.enabled = false;

        if (isFinished)
        {
            OpenFinishCanvas();
        }
        else
        {
            OpenTaskCanvas();
        }
    }
    public void CloseCanvas()
    {
        playerTaskSelector.enabled = true;

        taskCanvas.SetActive(false);
        finishCanvas.SetActive(false);
    }
    private void OpenTaskCanvas()
    {
        taskCanvas.SetActive(true);
    }
    private void OpenFinishCanvas()
    {
        finishCanvas.SetActive(true);
    }
    public void ChangeTaskforce()
    {
        // Steps to the next team and wraps around to the first: with three teams the index goes
        // -1, 0, 1, 2, 0.
        if (currentIndex < taskforceManager.taskForces.Count - 1)
        {
            currentIndex++;
            taskforceNameText.text = taskforceManager.taskForces[currentIndex].taskforceName;
        }
        else
        {
            currentIndex = 0;
            taskforceNameText.text = taskforceManager.taskForces[currentIndex].taskforceName;
        }
    }
    public void Launch()
    {
        // Launch does nothing if no team is chosen, the team has no members, or the team is
        // already working. The isWorking flag keeps a team on one task at a time.
        if (currentIndex == -1) return;

        TaskForceData selectedTaskforce = taskforceManager.taskForces[currentIndex];

        if (selectedTaskforce.employees.Count == 0 || selectedTaskforce.isWorking) return;

        selectedTaskforce.isWorking = true;

        CloseCanvas();
        StartProgress();
    }
    private void StartProgress()
    {
        // Cancels the pending Die so a launched task can no longer time out.
        CancelInvoke();

        // The slider's range comes from TaskManager on every launch and replaces the serialized
        // value.
        maxProgress = taskManager.maxProgress;
        progressSlider.maxValue = maxProgress;

        isInteractable = false;
        isInProgress = true;
        progressSlider.gameObject.SetActive(true);

        taskMark.gameObject.SetActive(false);

        outline.OutlineColor = progressColor;

        taskforceManager.taskForces[currentIndex].taskforceCard.EnableWorking();
    }
    private void EndProgress()
    {
        isInteractable = true;
        isInProgress = false;
        isFinished = true;

        outline.OutlineColor = finishedColor;

        progressSlider.value = 0f;
        progressSlider.gameObject.SetActive(false);

        var rewards = GenerateRewards();

        finishCanvasDescription.text = rewards.Item1;
        reward = rewards.Item2;
    }
    private (string, int) GenerateRewards()
    {
        int passes = 0;

        // Each of a member's strengths that the task lists adds that member's stars, and each
        // matching weakness subtracts one. For example, with passScore 3, passes 5 and a
        // multiplier of 1, the bonus is (5-3)*20000 = 40000 on top of the base reward. Below
        // passScore the payout is 0.
        int reward = (int)(UnityEngine.Random.Range(currentTask.minReward, currentTask.maxReward) * taskManager.rewardMultiplier);

        foreach (ContenderData contender in taskforceManager.taskForces[currentIndex].employees)
        {
            foreach (string strength in contender.strengths)
            {
                if (currentTask.strengths.Contains(strength))
                {
                    passes += contender.stars;
                }
            }

            foreach (string weakness in contender.weaknesses)
            {
                if (currentTask.weaknesses.Contains(weakness))
                {
                    passes--;
                }
            }
        }

        if (passes >= passScore)
        {
            int additional = (int)((passes - passScore) * 20000 * taskManager.rewardMultiplier);
            return (string.Format("Feladat sikeresen teljesítve! (+{0}$)", reward + additional), reward + additional);
        }
        else
        {
            return ("A feladat ellátása nem sikerült! (+0$)", 0);
        }
    }
    void Update()
    {
        if (!isInProgress) return;

        // With progressPerSec 5 and a maximum of 100, the work takes about 20 seconds. EndProgress
        // clears isInProgress, so it runs only once.
        float newValue = progressSlider.value + progressPerSec * Time.deltaTime;
        progressSlider.value = newValue;

        if (newValue >= maxProgress)
        {
            EndProgress();
        }
    }
    public void ClaimRewards()
    {
        isActive = false;
        CloseCanvas();

        outline.OutlineColor = normalColor;
        outline.enabled = false;

        isInteractable = false;

        isFinished = false;

        // Die clears the chosen team first, so a timeout frees no team.
        if (currentIndex != -1)
        {
            TaskForceData selectedTaskForce = taskforceManager.taskForces[currentIndex];

            selectedTaskForce.taskforceCard.DisableWorking();
            selectedTaskForce.isWorking = false;
        }

        // reward was set by EndProgress, or set to zero by Die when the task times out.
        player.Money += reward;
        reward = 0;

        currentIndex = -1;
        taskforceNameText.text = "Choose taskforce";
    }
    private void Die()
    {
        taskCanvas.SetActive(false);

        // The penalty is half of a random amount drawn from the task's reward range.
        player.Money -= UnityEngine.Random.Range(currentTask.minReward, currentTask.maxReward) / 2;
        taskMark.gameObject.SetActive(false);

        // Cleared before ClaimRewards so the timeout pays nothing and frees no team: a team picked
        // here but never launched may be working on another task.
        reward = 0;
        currentIndex = -1;

        ClaimRewards();
    }
}
