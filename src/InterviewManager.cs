/*
 * Handles the single interview question. Ask ignores empty input; otherwise it hides the input,
 * shows a random answer from four fixed strings and disables the question button. It also marks
 * the active applicant's question as spent. CloseQuestion restores the input for the next opening.
 */
using UnityEngine;

using TMPro;
using UnityEngine.UI;

public class InterviewManager : MonoBehaviour{
	[SerializeField] private GameObject questionObject;
	[SerializeField] private TMP_InputField questionInput;
	[SerializeField] private TMP_Text answerText;
	[SerializeField] private Button questionButton;

	[Space]
	[SerializeField] private ContenderManager contenderManager;

	private string[] answers;

    private void Start() {
		answers = new string[]{
			"Igen",
			"Nem",
			"Talán",
			"Nem tudom",
		};
    }

    public void OpenQuestion() {
		questionObject.SetActive(true);
    }

	public void CloseQuestion() {
		questionObject.SetActive(false);
		questionInput.gameObject.SetActive(true);
		answerText.gameObject.SetActive(false);
		questionInput.text = "";
	}

	public void Ask() {
		if(questionInput.text.Length == 0) {
			return;
		}

		questionInput.text = "";
		questionInput.gameObject.SetActive(false);
		answerText.text = answers[Random.Range(0, answers.Length)];
		answerText.gameObject.SetActive(true);
		questionButton.interactable = false;
		questionButton.transform.GetChild(0).GetComponent<TMP_Text>().text = "Kérdés (0)";
		// Stored on the applicant's data, so reopening this CV shows the button disabled.
		contenderManager.activeContender.contenderData.hasQuestion = false;
	}
}
