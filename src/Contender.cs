/*
 * One applicant entry in the list: it shows the email and keeps the data, and Select hands the
 * entry to the ContenderManager that Start finds by tag.
 */
using UnityEngine;
using TMPro;

public class Contender : MonoBehaviour
{
    /// <summary>
    /// Index among the list entries, set when the entry is created and lowered when an earlier
    /// entry is removed.
    /// </summary>
    public int id;
    public ContenderData contenderData;

    [Space]
    [Header("References")]
    [SerializeField] private TMP_Text emailText;

    private ContenderManager contenderManager;

    private void Start() {
        contenderManager = GameObject.FindGameObjectWithTag("ContenderManager").GetComponent<ContenderManager>();
    }

    public void SetData(ContenderData data) {
        emailText.text = data.email;
        contenderData = data;
    }

    public void Select() {
        contenderManager.SelectContender(this);
    }
}
