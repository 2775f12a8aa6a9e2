/*
 * Builds every scene in code instead of loading scene files. Register maps each scene name to a
 * builder. The builders create game objects with Make, add components with Add, and fill their
 * fields, private ones included, through Set and Field by reflection. GameScene creates the
 * managers first, then the player, the menu canvas with its interview, taskforce and shop panels,
 * the five task spots and the cars. It passes components built earlier into the fields of later
 * ones, so a component must exist before it is passed on. Templates for rows and cards sit under
 * the inactive Prefabs object.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes from its own classes and sets their serialized fields, as the engine
/// loads them from its scene files.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// What the five task spots ask for, so that a hired team can pass a task.
    /// </summary>
    private static readonly string[] strengths = { "Szkizofrén", "Nagyon szkizofrén", "Szuper szkizofrén", "Insomniás", "Nagyon insomniás", "Szuper insomniás", "OCD-s", "Nagyon OCD-s", "Szuper OCD-s", "Introvertált", "Szuper introvertált", "Nagyon introvertált", "Ki van égve", "Nagyon ki van égve", "Szuperül ki van égve" };
    /// <summary>
    /// Given to ContenderManager together with strengths. Each list holds fifteen entries.
    /// </summary>
    private static readonly string[] weaknesses = { "Depressziós", "Szuper depressziós", "Nagyon depressziós", "Narkolepsziás", "Nagyon narkolepsziás", "Szuper narkolepsziás", "ADHD-s", "Szuper ADHD-s", "Nagyon ADHD-s", "Extrovertált", "Nagyon extrovertált", "Szuper extrovertált", "Boreout", "Nagyon boreout", "Szuper boreout" };

    /// <summary>
    /// Engine.Load and SceneManager.LoadScene find a builder by these exact names. Startup holds
    /// only a ContentDownloader, and Victory holds only a text.
    /// </summary>
    public static void Register() {
        Engine.scenes["Startup"] = () => Add<ContentDownloader>(Make("ContentDownloader", null));
        Engine.scenes["Main Menu"] = MainMenuScene;
        Engine.scenes["Game"] = GameScene;
        Engine.scenes["Victory"] = () => AddText("Victory", null, "Győzelem! Megnyerted a játékot.");
    }

    private static void MainMenuScene() {
        MainMenu menu = Add<MainMenu>(Make("MainMenu", null));
        // The buttons are children of the MainMenu object, and each calls one of its methods
        // directly.
        AddButton("Play", menu.gameObject, menu.Play);
        AddButton("Quit", menu.gameObject, menu.Quit);
    }

    private static void GameScene() {
        // Because Prefabs is inactive, its templates are inactive in the hierarchy and Show leaves
        // them out. A copy takes its own activeSelf from the template.
        GameObject prefabs = Make("Prefabs", null, false);
        GameObject managers = Make("Managers", null);
        // The tag equals the name, so game code can find the object with FindGameObjectWithTag,
        // which returns only active objects.
        var contenderManager = Add<ContenderManager>(Tagged("ContenderManager", managers));
        var taskforceManager = Add<TaskforceManager>(Tagged("TaskforceManager", managers));
        var interviewManager = Add<InterviewManager>(Make("InterviewManager", managers));
        var shopManager = Add<ShopManager>(Make("ShopManager", managers));
        var taskManager = Add<TaskManager>(Tagged("TaskManager", managers), "audio", Sound("TaskSound", managers));
        Add<DifficultyManager>(Tagged("DifficultyManager", managers));
        Add<EventSystem>(Tagged("EventSystem", managers));

        GameObject playerObject = Tagged("Player", null);
        // The camera sits on the player object and is also handed to the selector as playerCamera.
        var selector = Add<PlayerTaskSelector>(playerObject, "playerCamera", Add<Camera>(playerObject));

        GameObject menuObject = Tagged("GameMenu", null);
        var canvas = Add<Canvas>(menuObject);
        Add<GraphicRaycaster>(menuObject);
        AudioSource music = Sound("Music", managers);
        // The music source is set to volume 0.2 before GameMenu receives it.
        music.volume = 0.2f;
        var gameMenu = Add<GameMenu>(menuObject, "contenderManager", contenderManager, "taskforceManager", taskforceManager, "interviewManager", interviewManager, "playerTaskSelector", selector, "music", music);
        // The player starts with 1000000 money. Its money text is a child of the menu canvas, and
        // its two sounds are children of the player object.
        var player = Add<MonoPlayer>(playerObject, "moneyText", AddText("Money", menuObject), "cashIn", Sound("CashIn", playerObject), "cashOut", Sound("CashOut", playerObject), "money", 1000000);
        AddButton("InterviewButton", menuObject, gameMenu.ToggleInterview);
        AddButton("TaskforcesButton", menuObject, gameMenu.ToggleTaskforces);
        AddButton("ShopButton", menuObject, gameMenu.ToggleShop);
        AddButton("MusicButton", menuObject, gameMenu.ToggleMusic);
        // This hidden image is handed as messageWarning to both GameMenu and ContenderManager.
        GameObject notice = AddImage("Notice", menuObject, false).gameObject;

        // The Interview panel starts hidden. Contenders stays active inside it, and CV starts
        // hidden.
        GameObject interview = Make("Interview", menuObject, false);
        GameObject contenders = Make("Contenders", interview);
        GameObject cv = Make("CV", interview, false);
        // The same button goes to both GameMenu and InterviewManager. Its label becomes its first
        // child.
        Button questionButton = AddButton("Question", cv, interviewManager.OpenQuestion, "Kérdés (1)");
        // Set may be called on a component any number of times, and GameMenu gets its panels in
        // several calls as they are built.
        Set(gameMenu, "messageWarning", notice, "interviewObject", interview, "cvObject", cv, "avatarImages", Avatar(cv), "cvNameText", AddText("Name", cv), "cvPriceText", AddText("Price", cv),
            "cvStrengths", AddText("Strengths", cv), "cvWeaknesses", AddText("Weaknesses", cv), "starObjects", Stars(cv), "questionButton", questionButton);
        AddButton("Accept", cv, contenderManager.Accept);
        AddButton("Decline", cv, contenderManager.Decline);
        AddButton("Close", cv, gameMenu.ToggleCV);
        GameObject question = Make("QuestionPanel", cv, false);
        TMP_Text answer = AddText("Answer", question);
        // The answer starts hidden inside the question panel, which is itself hidden.
        answer.gameObject.SetActive(false);
        Set(interviewManager, "questionObject", question, "questionInput", Add<TMP_InputField>(Make("Input", question)), "answerText", answer,
            "questionButton", questionButton, "contenderManager", contenderManager);
        AddButton("Ask", question, interviewManager.Ask);
        AddButton("Close", question, interviewManager.CloseQuestion);

        // The row is a template under Prefabs, passed on as p_contender.
        GameObject row = Make("Contender", prefabs);
        Contender contender = Add<Contender>(row, "emailText", AddText("Email", row));
        // The delegate's target is this Contender. When the row is copied by Instantiate, the
        // delegate is rebound, so each copy's button selects its own Contender.
        Add<Button>(row).onClick = contender.Select;
        Set(contenderManager, "registeredStrengths", strengths, "registeredWeaknesses", weaknesses, "canvas", canvas, "contenderContent", contenders.transform, "p_contender", row,
            "taskForceManager", taskforceManager, "gameMenu", gameMenu, "player", player, "messageWarning", notice, "messageWarningAudio", Sound("MessageSound", managers));

        GameObject taskforces = Make("Taskforces", menuObject, false);
        Set(gameMenu, "taskforceObject", taskforces);
        // The card template gets the EmployeeCard tag, and copies keep that tag.
        Set(taskforceManager, "canvas", canvas, "taskForcesObject", taskforces, "employeesContent", Make("Employees", taskforces).transform, "p_employeeCard", CardPrefab(prefabs));
        // This creates three teams, Team0 to Team2, in that order under Taskforces.
        for (int i = 0; i < 3; i++) {
            Team("Team" + i, taskforces, taskforceManager);
        }

        GameObject shop = Make("Shop", menuObject, false);
        Set(gameMenu, "shopObject", shop);
        // The Win and Defeat buttons are not handed to ShopManager. Only the prices of Win,
        // Inflation and Marketing get a text, each as a child named Price.
        Button win = AddButton("Win", shop, shopManager.BuyWin);
        Button inflation = AddButton("Inflation", shop, shopManager.BuyInflation);
        Button marketing = AddButton("Marketing", shop, shopManager.BuyMarketing);
        AddButton("Defeat", shop, shopManager.BuyDefeat);
        // The win price of 5000000 is five times the starting money of 1000000.
        Set(shopManager, "winPrice", 5000000, "inflationPrice", 200000, "marketingPrice", 150000, "player", player, "taskManager", taskManager, "taskforceManager", taskforceManager,
            "inflationButton", inflation, "marketingButton", marketing, "winPriceText", AddText("Price", win.gameObject), "inflationPriceText", AddText("Price", inflation.gameObject),
            "marketingPriceText", AddText("Price", marketing.gameObject));

        GameObject tasks = Make("Tasks", null);
        // The array order is Office, Factory, Cleaner, Shop, Farm, and every spot is a child of
        // Tasks.
        Set(taskManager, "tasks", new TaskObject[] {
            Spot<OfficeTask>("Office", tasks, player, taskforceManager),
            Spot<FactoryTask>("Factory", tasks, player, taskforceManager),
            Spot<CleanerTask>("Cleaner", tasks, player, taskforceManager),
            Spot<ShopTask>("Shop", tasks, player, taskforceManager),
            Spot<FarmTask>("Farm", tasks, player, taskforceManager),
        });

        GameObject cars = Make("Cars", null);
        // There are four places and two cars, and every car shares the one CarManager.
        var carManager = Add<CarManager>(cars, "places", Enumerable.Range(0, 4).Select(i => Place(i, cars)).ToArray());
        for (int i = 0; i < 2; i++) {
            GameObject car = Make("Car" + i, cars);
            Add<Car>(car, "carManager", carManager, "agent", Add<NavMeshAgent>(car));
        }
    }

    /// <summary>
    /// T can be any TaskObject with a parameterless constructor. Every spot gets the same layout
    /// and the same player and TaskforceManager.
    /// </summary>
    private static TaskObject Spot<T>(string name, GameObject parent, MonoPlayer player, TaskforceManager taskforceManager) where T : TaskObject, new() {
        GameObject spot = Make(name, parent);
        var outline = Add<Outline>(spot);
        // The outline starts disabled, so Describe does not show "outlined" until game code
        // enables it.
        outline.enabled = false;
        GameObject taskCanvas = Make("TaskCanvas", spot, false);
        GameObject finishCanvas = Make("FinishCanvas", spot, false);
        // The marker, the progress slider and both canvases all start hidden.
        T task = Add<T>(spot, "player", player, "taskforceManager", taskforceManager, "outline", outline, "increasedSize", 1.5f, "taskMark", AddImage("Marker", spot, false).transform,
            "progressSlider", Add<Slider>(Make("Progress", spot, false)), "taskCanvas", taskCanvas, "finishCanvas", finishCanvas);

        // Each canvas has a child named Background. Each is the only one in its parent, so a path
        // such as Office/TaskCanvas/Background/Launch resolves by name.
        GameObject background = Make("Background", taskCanvas);
        AddText("Title", background);
        AddText("Description", background);
        AddButton("Choose taskforce", background, task.ChangeTaskforce, "Choose taskforce");
        AddButton("Launch", background, task.Launch);
        AddButton("Close", background, task.CloseCanvas);

        GameObject finish = Make("Background", finishCanvas);
        AddText("Description", finish);
        AddButton("Claim", finish, task.ClaimRewards);
        return task;
    }

    private static void Team(string name, GameObject parent, TaskforceManager taskforceManager) {
        GameObject team = Make(name, parent);
        var input = Add<TMP_InputField>(Make("Name", team));
        var card = Add<TaskForceCard>(team, "taskforceManager", taskforceManager, "taskforceNameInput", input, "workingImage", AddImage("Working", team, false).gameObject);
        // The typed text is ignored here. The card reads its own input when ChangeTaskforceName
        // runs, which Host's type command triggers.
        input.onEndEdit = text => card.ChangeTaskforceName();
        Add<EmployeeCardPlaceholder>(Make("Placeholder", team), "taskforceCard", card);
    }

    /// <summary>
    /// Builds the employee card template under Prefabs. The InfoPanel starts hidden, while the Info
    /// image beside it is active.
    /// </summary>
    private static GameObject CardPrefab(GameObject prefabs) {
        GameObject card = Make("EmployeeCard", prefabs);
        card.tag = "EmployeeCard";
        Add<Image>(card);
        Add<CanvasGroup>(card);
        GameObject info = Make("InfoPanel", card, false);
        Add<EmployeeCard>(card, "nameText", AddText("Name", card), "avatarImages", Avatar(card), "infoImage", AddImage("Info", card).gameObject, "infoObject", info,
            "infoText", AddText("Text", info), "stars", Stars(card));
        return card;
    }

    private static Transform Place(int index, GameObject parent) {
        Transform place = Make("Place" + index, parent).transform;
        // The x coordinate follows the index's parity and the z coordinate its half. Indices 0 to
        // 3 give (0, 0, 0), (40, 0, 0), (0, 0, 40) and (40, 0, 40).
        place.position = new Vector3(index % 2 * 40, 0, index / 2 * 40);
        return place;
    }

    private static Image[] Avatar(GameObject parent) {
        GameObject avatar = Make("Avatar", parent);
        // Eight active images named 0 to 7 are returned in that order.
        return Enumerable.Range(0, 8).Select(i => AddImage(i.ToString(), avatar)).ToArray();
    }

    /// <summary>
    /// Five stars, hidden until a card or the CV switches them on.
    /// </summary>
    private static GameObject[] Stars(GameObject parent) {
        GameObject stars = Make("Stars", parent);
        return Enumerable.Range(0, 5).Select(i => AddImage(i.ToString(), stars, false).gameObject).ToArray();
    }

    private static GameObject Make(string name, GameObject parent, bool active = true) {
        var gameObject = new GameObject(name);
        // The constructor adds the object to Engine.roots. SetParent then moves it under the
        // parent, or to the end of the roots when the parent is null.
        gameObject.transform.SetParent(parent?.transform);
        // Setting the active state after parenting means Engine.Awaken runs with the final parent
        // in place.
        gameObject.SetActive(active);
        return gameObject;
    }

    private static GameObject Tagged(string name, GameObject parent) {
        GameObject gameObject = Make(name, parent);
        gameObject.tag = name;
        return gameObject;
    }

    private static AudioSource Sound(string name, GameObject parent) {
        return Add<AudioSource>(Make(name, parent));
    }

    private static TMP_Text AddText(string name, GameObject parent, string text = "") {
        // The text goes through Set by the field name "text".
        return Add<TMP_Text>(Make(name, parent), "text", text);
    }

    private static Image AddImage(string name, GameObject parent, bool active = true) {
        return Add<Image>(Make(name, parent, active));
    }

    /// <summary>
    /// A label, when given, is the button's first child.
    /// </summary>
    private static Button AddButton(string name, GameObject parent, Action onClick, string label = null) {
        GameObject button = Make(name, parent);
        // The label is made before the Button component and is the button's only child, so Find
        // can reach it by name or as index 0.
        if (label != null) {
            AddText("Text", button, label);
        }
        Button component = Add<Button>(button);
        // Assigning the action replaces any earlier one; it is not added to it.
        component.onClick = onClick;
        return component;
    }

    /// <summary>
    /// Adds the component and sets its fields, given as name and value pairs.
    /// </summary>
    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new() {
        // Fields must come in name and value pairs, with an odd count failing at fields[i + 1]. A
        // value of the wrong type makes FieldInfo.SetValue throw an ArgumentException.
        return Set(gameObject.AddComponent<T>(), fields);
    }

    private static T Set<T>(T target, params object[] fields) {
        for (int i = 0; i < fields.Length; i += 2) {
            // Looking up the runtime type finds fields of a derived class as well.
            Field(target.GetType(), (string)fields[i]).SetValue(target, fields[i + 1]);
        }
        return target;
    }

    private static FieldInfo Field(Type type, string name) {
        // GetField does not return private fields of base classes, so the search walks up
        // BaseType. A name that no class in the chain declares ends in a NullReferenceException
        // once BaseType is null.
        return type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);
    }
}
