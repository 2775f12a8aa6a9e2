/*
 * Switches between the taskforce, shop and interview panels and opens or closes the CV window.
 * Each panel toggle closes the other panels, flips its own and calls
 * TaskforceManager.ToggleTaskForces. It then disables PlayerTaskSelector while that panel is open,
 * so clicks in the world do not open tasks behind the UI. ToggleCV fills the CV from
 * ContenderManager.activeContender when opening and resets the question dialog when closing.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameMenu : MonoBehaviour
{
    [Header("Managers")]
    [SerializeField] private ContenderManager contenderManager;
    [SerializeField] private TaskforceManager taskforceManager;
    [SerializeField] private InterviewManager interviewManager;
    [Space]
    [SerializeField] private PlayerTaskSelector playerTaskSelector;

    [Space]
    [SerializeField] private GameObject interviewObject;

    [Space]
    [SerializeField] private GameObject taskforceObject;

    [Space]
    [SerializeField] private GameObject shopObject;

    [SerializeField] private GameObject messageWarning;

    [SerializeField] private GameObject cvObject;
    [SerializeField] private Image[] avatarImages;
    [SerializeField] private TMP_Text cvNameText;
    [SerializeField] private TMP_Text cvPriceText;
    [SerializeField] private TMP_Text cvStrengths;
    [SerializeField] private TMP_Text cvWeaknesses;
    [SerializeField] private GameObject[] starObjects;
    [SerializeField] private Button questionButton;

    [Space]
    [SerializeField] private AudioSource music;

    public void ToggleTaskforces() {
        interviewObject.SetActive(false);
        shopObject.SetActive(false);
        taskforceObject.SetActive(!taskforceObject.activeSelf);
        taskforceManager.ToggleTaskForces();
        // Read after the flip, so the selector is enabled only when the panel ends up closed.
        playerTaskSelector.enabled = !taskforceObject.activeSelf;
    }

    public void ToggleShop() {
        interviewObject.SetActive(false);
        taskforceObject.SetActive(false);
        taskforceManager.ToggleTaskForces();
        shopObject.SetActive(!shopObject.activeSelf);
        playerTaskSelector.enabled = !shopObject.activeSelf;
    }

    public void ToggleInterview() {
        interviewObject.SetActive(!interviewObject.activeSelf);
        taskforceObject.SetActive(false);
        taskforceManager.ToggleTaskForces();
        shopObject.SetActive(false);
        // Opening or closing the interview panel hides the new-applicant notice that
        // ContenderManager shows.
        messageWarning.SetActive(false);
        playerTaskSelector.enabled = !interviewObject.activeSelf;
    }

    public void ToggleCV() {
        if(!cvObject.activeSelf) {
            ContenderData data = contenderManager.activeContender.contenderData;

            AvatarLoader.LoadAvatar(data.avatarID, avatarImages);
            cvNameText.text = data.lastname + " " + data.firstname;
            // Uses the Hungarian thousands separator, so 250000 is shown as 250 000 HUF.
            cvPriceText.text = data.price.ToString("N0", new CultureInfo("hu-HU")) + " HUF";
            cvStrengths.text = data.StrengthsToText();
            cvWeaknesses.text = data.WeaknessesToText();

            // All stars are hidden first so a lower rating does not keep stars from an earlier CV;
            // ratings up to 5 need at least five star objects.
            foreach (var star in starObjects) {
                star.SetActive(false);
            }

            for (int i = 0; i < data.stars; i++) {
                starObjects[i].SetActive(true);
            }

            // A spent question shows the button disabled, whichever CV was opened before.
            questionButton.interactable = data.hasQuestion;
            questionButton.transform.GetChild(0).GetComponent<TMP_Text>().text = data.hasQuestion ? "Kérdés (1)" : "Kérdés (0)";
        } else {
            // Closing the CV also closes the question dialog and resets its input.
            interviewManager.CloseQuestion();
        }

        cvObject.SetActive(!cvObject.activeSelf);
    }

    public void ToggleMusic() {
        // Acts as a mute switch: any nonzero volume goes to 0, and 0 goes back to 0.2.
        if(music.volume == 0) {
            music.volume = 0.2f;
        } else {
            music.volume = 0;
        }
    }
}
