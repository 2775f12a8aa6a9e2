/*
 * Drop target inside a team card that takes dragged employee cards and assigns their contender to
 * that team.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EmployeeCardPlaceholder : MonoBehaviour, IDropHandler
{
    [SerializeField] private TaskForceCard taskforceCard;

    RectTransform rectTransform;
    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void OnDrop(PointerEventData eventData)
    {
        // Only objects tagged EmployeeCard are accepted. The card moves into the placeholder's
        // parent at its position and its contender joins the team. The card also records its team,
        // so dragging it out later removes the contender from that team rather than from the pool.
        if (eventData.pointerDrag.CompareTag("EmployeeCard"))
        {
            var droppedTransform = eventData.pointerDrag.GetComponent<RectTransform>();

            droppedTransform.SetParent(rectTransform.parent);
            droppedTransform.anchoredPosition = rectTransform.anchoredPosition;

            droppedTransform.SetSiblingIndex(5);

            taskforceCard.AddEmployee(eventData.pointerDrag.GetComponent<EmployeeCard>().contenderData);
            eventData.pointerDrag.GetComponent<EmployeeCard>().taskforceData = taskforceCard.taskForceData;
        }
    }
}
