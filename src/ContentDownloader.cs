using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// Startup scene: fetches the word lists into persistentDataPath, then opens the main menu.
/// </summary>
public class ContentDownloader : MonoBehaviour{
	void Start() {
		StartCoroutine(DownloadContent());
    }

	/// <summary>
	/// Each file is fetched in turn and written only when its request succeeds, so a failed download
	/// keeps the copy of an earlier start.
	/// </summary>
	private IEnumerator DownloadContent() {
		using (UnityWebRequest www = UnityWebRequest.Get("https://www.calmeno.net/projectmanagement/f_firstnames.txt")) {
			yield return www.SendWebRequest();
			if (www.result == UnityWebRequest.Result.Success) {
				File.WriteAllText(Application.persistentDataPath + "/f_firstnames.txt", www.downloadHandler.text);
			}
		}

		using (UnityWebRequest www = UnityWebRequest.Get("https://www.calmeno.net/projectmanagement/m_firstnames.txt")) {
			yield return www.SendWebRequest();
			if (www.result == UnityWebRequest.Result.Success) {
				File.WriteAllText(Application.persistentDataPath + "/m_firstnames.txt", www.downloadHandler.text);
			}
		}

		using (UnityWebRequest www = UnityWebRequest.Get("https://www.calmeno.net/projectmanagement/lastnames.txt")) {
			yield return www.SendWebRequest();
			if (www.result == UnityWebRequest.Result.Success) {
				File.WriteAllText(Application.persistentDataPath + "/lastnames.txt", www.downloadHandler.text);
			}
		}
		using (UnityWebRequest www = UnityWebRequest.Get("https://www.calmeno.net/projectmanagement/domains.txt")) {
			yield return www.SendWebRequest();
			if (www.result == UnityWebRequest.Result.Success) {
				File.WriteAllText(Application.persistentDataPath + "/domains.txt", www.downloadHandler.text);
			}
		}

		// Runs only after all four requests end, so the game reads complete files.
		SceneManager.LoadScene("Main Menu");
	}
}
