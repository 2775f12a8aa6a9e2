/*
 * Creates an applicant two seconds after start and then every 20–59 seconds, drawing names and
 * domains from the downloaded text files and traits from the inspector lists. Entries are stacked
 * downward in the content panel 100 units apart. Selecting one opens the CV through GameMenu.
 * Accept, which works only if the player can afford the price, and Decline both close the CV and
 * remove the entry, moving the later entries up. Accept also adds the data to the taskforce
 * employees and takes the price from the player's money.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ContenderManager : MonoBehaviour
{
    public Contender activeContender;

    [Space]
    [Header("Database")]
    [SerializeField] private string[] registeredStrengths;
    [SerializeField] private string[] registeredWeaknesses;

    [Space]
    [Header("References")]
    [SerializeField] private Canvas canvas;
    [Space]
    [SerializeField] private Transform contenderContent;
    [SerializeField] private GameObject p_contender;

    [Space]
    [SerializeField] private TaskforceManager taskForceManager;
    [SerializeField] private GameMenu gameMenu;
    [SerializeField] private MonoPlayer player;

    [Space]
    [SerializeField] private GameObject messageWarning;
    [SerializeField] private AudioSource messageWarningAudio;

    private void Start() {
        Invoke("GenerateContender", 2);    
    }

    private void GenerateContender() {
        Contender contender = Instantiate(p_contender).GetComponent<Contender>();
        // Uses the child count before parenting: the first entry sits at 50 and each existing
        // child moves the new one 100 lower, so with two children it goes to -150.
        float pos = 50 - contenderContent.childCount * 100;

        contender.transform.SetParent(contenderContent);
        contender.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, pos);
        contender.GetComponent<RectTransform>().localScale *= canvas.scaleFactor;
        // Counted after parenting, so the id is the entry's zero-based position among the
        // children.
        contender.id = contenderContent.childCount - 1;

        contender.SetData(GenerateContenderData());

        messageWarning.SetActive(true);
        messageWarningAudio.Play();
        // Integer overload with an exclusive maximum: the next applicant arrives after 20 to 59
        // whole seconds.
        Invoke("GenerateContender", Random.Range(20, 60));
    }

    private ContenderData GenerateContenderData() {
        string firstname = PullFirstName();
        string lastname = PullLastName();
        string email = GenerateEmail(firstname, lastname);
        string[] strengths = GenerateStrengths();
        string[] weaknesses = GenerateWeaknesses();
        // Exclusive maximums give 1–5 stars and a price of 100000–399999.
        int stars = Random.Range(1, 6);
        int price = Random.Range(100000, 400000);
        string avatarID = GenerateAvatarID();

        return new ContenderData(firstname, lastname, email, strengths, weaknesses, stars, avatarID, price);
    }

    private string PullFirstName() {
        // Reads the files written by ContentDownloader on every call; the women's or the men's
        // list is drawn at random.
        string[] firstnames = File.ReadAllLines(Application.persistentDataPath + (Random.Range(0, 2) == 0 ? "/f_firstnames.txt" : "/m_firstnames.txt"));
        return firstnames[Random.Range(0, firstnames.Length)];
    }
    
    private string PullLastName() {
        string[] lastnames = File.ReadAllLines(Application.persistentDataPath + "/lastnames.txt");
        return lastnames[Random.Range(0, lastnames.Length)];
    }

    private string GenerateEmail(string firstname, string lastname) {
        string[] domains = File.ReadAllLines(Application.persistentDataPath + "/domains.txt");
        string domain = domains[Random.Range(0, domains.Length)];
        // Lowercased before the replacements, so only lowercase accented vowels need mapping; the
        // address is lastname.firstname@domain.
        string email = lastname.ToLower() + "." + firstname.ToLower() + "@" + domain;
        email = email.Replace('á', 'a')
                    .Replace('é', 'e')
                    .Replace('í', 'i')
                    .Replace('ó', 'o')
                    .Replace('ö', 'o')
                    .Replace('ő', 'o')
                    .Replace('ú', 'u')
                    .Replace('ü', 'u')
                    .Replace('ű', 'u');

        return email;
    }

    private string[] GenerateStrengths() {
        List<string> strengths = new List<string>();

        // Three draws with repeats dropped, so the result holds one to three distinct strengths.
        for (int i = 0; i < 3; i++) {
            string strength = registeredStrengths[Random.Range(0, registeredStrengths.Length)];
            if (!strengths.Contains(strength)) {
                strengths.Add(strength);
            }
        }

        return strengths.ToArray();
    }

    private string[] GenerateWeaknesses() {
        List<string> weaknesses = new List<string>();

        // As with strengths, one to three distinct weaknesses.
        for (int i = 0; i < 3; i++) {
            string weakness = registeredWeaknesses[Random.Range(0, registeredWeaknesses.Length)];
            if(!weaknesses.Contains(weakness)) {
                weaknesses.Add(weakness);
            }
        }

        return weaknesses.ToArray();
    }

    private string GenerateAvatarID() {
        // Eight digits from 0 to 7, e.g. "30571246"; AvatarLoader uses digit i as the sprite for
        // layer i.
        int[] numbers = new int[8];

        for (int i = 0; i < 8; i++) {
            numbers[i] = Random.Range(0, 8);
        }

        return string.Concat(numbers.Select(x => x.ToString()));
    }

    public void SelectContender(Contender contender) {
        activeContender = contender;
        
        // Set before the toggle because GameMenu.ToggleCV fills the CV from activeContender when
        // it opens.
        gameMenu.ToggleCV();
    }

    public void Accept() {
        // With too little money nothing changes: the CV stays open and the applicant stays listed.
        if(player.Money < activeContender.contenderData.price) {
            return;
        }

        gameMenu.ToggleCV();

        taskForceManager.employees.Add(activeContender.contenderData);
        player.Money -= activeContender.contenderData.price;

        RemoveContender(activeContender);
    }

    public void Decline() {
        gameMenu.ToggleCV();

        RemoveContender(activeContender);
    }

    /// <summary>
    /// Entries after the removed one move up 100 units and their id drops by one, so positions and
    /// ids keep matching list order.
    /// </summary>
    public void RemoveContender(Contender activeContender) {
        bool removed = false;

        foreach (Transform transform in contenderContent) {
            Contender contender = transform.GetComponent<Contender>();

            if(removed) {
                contender.id--;
                contender.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 100);
            } else if (contender == activeContender) {
                Destroy(contender.gameObject);
                removed = true;
            }
        }
    }
}
