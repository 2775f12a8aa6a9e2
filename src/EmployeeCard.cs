/*
 * Draggable UI card for one contender that moves them between the unassigned pool in
 * TaskforceManager.employees and a team's TaskForceData. SetStats fills the card. Starting a drag
 * removes the contender from whichever list owns them. The drop then either lands on an
 * EmployeeCardPlaceholder, which adds them to that team, or falls back to the pool, which is
 * redrawn. FixedUpdate shows a details panel while the pointer is over the info icon.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EmployeeCard : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    [SerializeField] private TMP_Text nameText;
    [SerializeField] private Image[] avatarImages;

    [Space]
    [SerializeField] private GameObject infoImage;
    [SerializeField] private GameObject infoObject;
    [SerializeField] private GameObject[] stars;
    [SerializeField] private TMP_Text infoText;

    private GraphicRaycaster raycaster;
    private EventSystem eventSystem;

    public ContenderData contenderData;
    /// <summary>
    /// Set by EmployeeCardPlaceholder on a drop. While it is null, OnBeginDrag treats the contender
    /// as belonging to the pool list.
    /// </summary>
    public TaskForceData taskforceData;

    private TaskforceManager taskforceManager;

    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;
    private Canvas canvas;
    void Awake()
    {
        taskforceManager = GameObject.FindGameObjectWithTag("TaskforceManager").GetComponent<TaskforceManager>();
        canvas = GameObject.FindGameObjectWithTag("GameMenu").GetComponent<Canvas>();

        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
        raycaster = GameObject.FindGameObjectWithTag("GameMenu").GetComponent<GraphicRaycaster>();
        eventSystem = GameObject.FindGameObjectWithTag("EventSystem").GetComponent<EventSystem>();
    }
    /// <summary>
    /// Strengths and weaknesses are written one per line with a blank line between the two groups,
    /// so strengths [A] and weaknesses [B] give "A\n\nB\n". Only the first data.stars entries of
    /// stars are switched on; the rest are left as they are.
    /// </summary>
    public void SetStats(ContenderData data)
    {
        nameText.text = data.lastname + " " + data.firstname;
        AvatarLoader.LoadAvatar(data.avatarID, avatarImages);
        contenderData = data;
        string str = "";
        foreach (string strength in data.strengths)
        {
            str += strength + "\n";
        }
        str += "\n";
        foreach (string weakness in data.weaknesses)
        {
            str += weakness + "\n";
        }
        infoText.text = str;

        for (int i = 0; i < data.stars; i++)
        {
            stars[i].SetActive(true);
        }
    }
    /// <summary>
    /// Raycasts the GameMenu canvas from the mouse position every physics step. The panel is open
    /// only while the info icon is among the hits, whatever else lies above it.
    /// </summary>
    void FixedUpdate()
    {
        var pointerData = new PointerEventData(eventSystem);
        pointerData.position = Input.mousePosition;

        var results = new List<RaycastResult>();
        raycaster.Raycast(pointerData, results);

        var turnActive = false;

        foreach (var result in results)
        {
            if (result.gameObject == infoImage)
            {
                turnActive = true;
                break;
            }
        }

        if (turnActive)
        {
            infoObject.SetActive(true);
        }
        else
        {
            infoObject.SetActive(false);
        }

    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        canvasGroup.alpha = .6f;
        // Turning off blocksRaycasts lets the pointer's raycast pass through the dragged card to
        // the drop target underneath.
        canvasGroup.blocksRaycasts = false;

        // Moving the card to the canvas root takes it out of its list so it can move freely.
        // OnEndDrag later checks this parent to tell whether a drop target took the card.
        rectTransform.SetParent(canvas.transform);

        if (taskforceData != null)
        {
            taskforceData.employees.Remove(contenderData);
        }
        else
        {
            taskforceManager.employees.Remove(contenderData);
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        // Pointer delta is in screen pixels, so dividing by the canvas scale factor turns it into
        // anchored units and the card follows the cursor at any scale.
        rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;

        // A drop target's OnDrop runs before this and reparents the card, so a card still under
        // the canvas root was dropped on nothing. Its contender goes back to the pool, and the
        // redraw builds a fresh card for it, which is why this one is destroyed.
        if (rectTransform.parent == canvas.transform)
        {
            taskforceManager.employees.Add(contenderData);
            taskforceManager.RefreshEmployees();
            Destroy(gameObject);
        }
        else
        {
            taskforceManager.RefreshEmployees();
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
