using UnityEngine;

public class PlayerTaskSelector : MonoBehaviour
{
    [SerializeField] private Camera playerCamera;

    private TaskObject currentTask;

    /// <summary>
    /// Hover highlight: only one task is enlarged at a time and it is shrunk before another is
    /// chosen.
    /// </summary>
    private void FixedUpdate() {
        if (Physics.Raycast(playerCamera.ScreenPointToRay(Input.mousePosition), out var hit)) {
            if (hit.transform.GetComponent<TaskObject>() != null) {
                if(hit.transform.GetComponent<TaskObject>() != currentTask) {
                    if (currentTask != null) {
                        currentTask.DecreaseSize();
                        currentTask = null;
                    }

                    // A non-interactable task under the cursor shrinks the previous one and leaves
                    // nothing selected.
                    if (hit.transform.GetComponent<TaskObject>().IsInteractable) {
                        currentTask = hit.transform.GetComponent<TaskObject>();
                        currentTask.IncreaseSize();
                    }
                }
            } else {
                if (currentTask != null) {
                    currentTask.DecreaseSize();
                    currentTask = null;
                }
            }
        } else {
            if (currentTask != null) {
                currentTask.DecreaseSize();
                currentTask = null;
            }
        }
    }

    /// <summary>
    /// Clicks are read in Update because GetKeyDown can be missed in FixedUpdate. A task that stops
    /// being interactable while under the cursor stays selected but opens no canvas.
    /// </summary>
    private void Update() {
        if(Input.GetKeyDown(KeyCode.Mouse0) && currentTask != null && currentTask.IsInteractable) {
            currentTask.OpenCanvas();
        }
    }
}
