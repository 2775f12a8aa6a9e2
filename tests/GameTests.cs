/*
 * Plays the Game scene through the host's typed command lines and checks what it shows and
 * changes: arriving applicants, the CV panel and its single question, hiring and declining,
 * building teams by drag and drop, job spots with their rewards and timeouts, difficulty steps,
 * the shop, the money display, music and cars. The constructor clicks Play after the base class
 * has started the program with a fixed seed and a fresh persistent folder, so every test begins
 * inside the Game scene. Private helpers wrap repeated click sequences and find objects by path.
 * Some helpers must run in order: OpenCv waits for its row, and FirstTeam has to create a team
 * before Launch can choose it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the Game scene does, one test each, then the rules that it rests on, by part.
/// </summary>
public class GameTests : Play
{
    /// <summary>
    /// Prefix shared by every path inside the CV panel; it ends in a slash so child names are
    /// appended directly.
    /// </summary>
    private const string Cv = "GameMenu/Interview/CV/";
    /// <summary>
    /// The only texts an answer may show; OneQuestionPerApplicant checks that the displayed answer
    /// is one of these.
    /// </summary>
    private static readonly string[] answers = { "Igen", "Nem", "Talán", "Nem tudom" };

    /// <summary>
    /// Runs after the base constructor has loaded Startup and waited, so the main menu's Play
    /// button already exists.
    /// </summary>
    public GameTests() {
        Do("click MainMenu/Play");
    }

    /// <summary>
    /// These properties look the object up again on every read instead of caching it.
    /// </summary>
    private static MonoPlayer Player => Get<MonoPlayer>("Player");
    private static TaskforceManager Taskforces => Get<TaskforceManager>("Managers/TaskforceManager");
    private static TaskManager Tasks => Get<TaskManager>("Managers/TaskManager");
    private static Transform Rows => At("GameMenu/Interview/Contenders").transform;
    private static Transform Cards => At("GameMenu/Taskforces/Employees").transform;

    /// <summary>
    /// Child indexes shift when a row is removed, so the same index can return a different
    /// applicant after an accept or a decline.
    /// </summary>
    private static ContenderData Row(int index) => Rows.GetChild(index).GetComponent<Contender>().contenderData;

    private static string Text(string path) => Get<TMP_Text>(path).text;

    private static Vector2 Position(Transform transform, int index) => transform.GetChild(index).GetComponent<RectTransform>().anchoredPosition;

    /// <summary>
    /// Advances game time one second per pass until at least count rows exist; the loop ends only
    /// if the scene keeps adding applicants.
    /// </summary>
    private static void AwaitApplicants(int count) {
        while (Rows.childCount < count) {
            Do("wait 1");
        }
    }

    private static void OpenCv(int row) {
        // The row's button must exist before it can be clicked, so this waits for row + 1 rows,
        // then opens the interview panel and that row's CV.
        AwaitApplicants(row + 1);
        Do("click GameMenu/InterviewButton", "click GameMenu/Interview/Contenders/" + row);
    }

    private static void Ask(string question) {
        Do("click " + Cv + "Question", "type " + Cv + "QuestionPanel/Input " + question, "click " + Cv + "QuestionPanel/Ask");
    }

    /// <summary>
    /// The button label counts the questions left, "(1)" before asking and "(0)" after, and the
    /// button is interactable only while the question is unused.
    /// </summary>
    private static void AssertQuestion(bool unused) {
        Assert.Equal(unused, Get<Button>(Cv + "Question").interactable);
        Assert.Equal(unused ? "Kérdés (1)" : "Kérdés (0)", Text(Cv + "Question/Text"));
    }

    /// <summary>
    /// Each round takes row 0 because accepting removes that row; the second InterviewButton click
    /// closes the panel, so the next OpenCv opens it from closed.
    /// </summary>
    private static void Hire(int count) {
        for (int i = 0; i < count; i++) {
            OpenCv(0);
            Do("click " + Cv + "Accept", "click GameMenu/InterviewButton");
        }
    }

    /// <summary>
    /// Opening the taskforce panel starts the teams, which registers them.
    /// </summary>
    private static TaskForceData FirstTeam(params ContenderData[] members) {
        // Opening and closing the panel starts the teams, so taskForces[0] exists afterwards and
        // members are added to its list directly, without dragging.
        Do("click GameMenu/TaskforcesButton", "click GameMenu/TaskforcesButton");
        Taskforces.taskForces[0].employees.AddRange(members);
        return Taskforces.taskForces[0];
    }

    /// <summary>
    /// Only stars, strengths and weaknesses vary; every other field is fixed.
    /// </summary>
    private static ContenderData Member(int stars, string[] strengths, string[] weaknesses) {
        return new ContenderData("Anna", "Nagy", "nagy.anna@gmail.com", strengths, weaknesses, stars, "01234567", 100000);
    }

    /// <summary>
    /// Opens the spot's canvas with the pointer, picks the first team and launches it.
    /// </summary>
    private static void Launch(string spot) {
        // Pointing first puts the pointer over the spot, so the Mouse0 press opens that spot's
        // TaskCanvas.
        Do("point Tasks/" + spot, "press Mouse0", "click Tasks/" + spot + "/TaskCanvas/Background/Choose taskforce", "click Tasks/" + spot + "/TaskCanvas/Background/Launch");
    }

    /// <summary>
    /// Runs the Office job with the first team to its end and returns what claiming it pays.
    /// </summary>
    private static int OfficeJobPays() {
        // Lights the Office directly, so the test does not depend on which spot the manager would
        // light.
        Get<TaskObject>("Tasks/Office").Activate();
        Launch("Office");
        // 20.1 seconds covers the job's run. The pointer is still over the Office from Launch, so
        // the press opens its FinishCanvas.
        Do("wait 20.1", "press Mouse0");
        int money = Player.Money;
        Do("click Tasks/Office/FinishCanvas/Background/Claim");
        return Player.Money - money;
    }

    /// <summary>
    /// Replaces the downloaded name lists with one entry each, so the generated names are known in
    /// advance; domains.txt keeps its downloaded content.
    /// </summary>
    private static void WriteNames(string lastname, string women, string men) {
        File.WriteAllText(Application.persistentDataPath + "/lastnames.txt", lastname);
        File.WriteAllText(Application.persistentDataPath + "/f_firstnames.txt", women);
        File.WriteAllText(Application.persistentDataPath + "/m_firstnames.txt", men);
    }

    [Fact]
    public void ApplicantsArriveWithGeneratedData() {
        WriteNames("Szűcs", "Éva", "Ödön");
        // The first applicant arrives between 1.9 and 2.1 seconds after Play is clicked, and its
        // arrival shows the notice and plays MessageSound.
        Do("wait 1.9");
        Assert.Equal(0, Rows.childCount);
        Do("wait 0.2");
        Assert.Equal(1, Rows.childCount);
        Assert.True(At("GameMenu/Notice").activeSelf);
        Assert.Contains("Sound: MessageSound", output.ToString());

        float first = Time.time;
        AwaitApplicants(2);
        // The second applicant arrives 19 to 61 seconds after the first.
        Assert.InRange(Time.time - first, 19f, 61f);
        // Rows stack 100 apart: the first sits at y 50, so the second sits at y -50.
        Assert.Equal(new Vector2(0, -50), Position(Rows, 1));
        string[] domains = File.ReadAllLines(Application.persistentDataPath + "/domains.txt");
        foreach (ContenderData data in new[] { Row(0), Row(1) }) {
            // The email is lastname.firstname@domain in lower case without accents, so Szűcs and
            // Éva give szucs.eva@ followed by one of the downloaded domains.
            Assert.Contains(data.email, domains.SelectMany(d => new[] { "szucs.eva@" + d, "szucs.odon@" + d }));
            // Each applicant has 1 to 3 distinct strengths and weaknesses, 1 to 5 stars, a price
            // from 100000 to 399999 and an avatar ID of eight digits from 0 to 7.
            Assert.InRange(data.strengths.Distinct().Count(), 1, 3);
            Assert.InRange(data.weaknesses.Distinct().Count(), 1, 3);
            Assert.InRange(data.stars, 1, 5);
            Assert.InRange(data.price, 100000, 399999);
            Assert.Matches("^[0-7]{8}$", data.avatarID);
        }
    }

    [Fact]
    public void InterviewPanelShowsTheCv() {
        OpenCv(0);
        // Opening a CV hides the notice that an arrival showed.
        Assert.False(At("GameMenu/Notice").activeSelf);
        ContenderData data = Row(0);
        // Each of the eight avatar layers takes its digit from avatarID at the same position; an
        // ID of "01234567" would give layer 3 the sprite Avatars/3/3.
        Assert.Equal(Enumerable.Range(0, 8).Select(i => $"Avatars/{i}/{data.avatarID[i]}"), Enumerable.Range(0, 8).Select(i => Get<Image>(Cv + "Avatar/" + i).sprite.name));
        Assert.Equal(data.lastname + " " + data.firstname, Text(Cv + "Name"));
        Assert.Equal(Huf(data.price) + " HUF", Text(Cv + "Price"));
        Assert.Equal(data.StrengthsToText(), Text(Cv + "Strengths"));
        Assert.Equal(data.WeaknessesToText(), Text(Cv + "Weaknesses"));
        // The number of active star objects, out of five, equals the applicant's stars.
        Assert.Equal(data.stars, Enumerable.Range(0, 5).Count(i => At(Cv + "Stars/" + i).activeSelf));
        AssertQuestion(unused: true);

        // Close hides only the CV; the Interview panel closes on the second InterviewButton click.
        Do("click " + Cv + "Close", "click GameMenu/InterviewButton");
        Assert.False(At("GameMenu/Interview").activeSelf);
    }

    [Fact]
    public void OneQuestionPerApplicant() {
        OpenCv(0);
        Ask("Szeretsz dolgozni?");
        Assert.Contains(Text(Cv + "QuestionPanel/Answer"), answers);
        AssertQuestion(unused: false);

        // Closing the CV also hides the question panel, and reopening the same applicant shows the
        // question still spent.
        Do("click " + Cv + "Close");
        Assert.False(At(Cv + "QuestionPanel").activeSelf);
        Do("click GameMenu/Interview/Contenders/0");
        AssertQuestion(unused: false);
    }

    [Fact]
    public void AcceptHiresAndDeclineRemoves() {
        // Waiting for two applicants leaves one row behind after the accept, so its move can be
        // checked.
        AwaitApplicants(2);
        OpenCv(0);
        ContenderData hired = Row(0);
        int money = Player.Money;
        Do("click " + Cv + "Accept");
        // The accepted applicant becomes the only employee, and the price is subtracted from money
        // with the CashOut sound.
        Assert.Equal(new[] { hired }, Taskforces.employees);
        Assert.Equal(money - hired.price, Player.Money);
        Assert.Contains("Sound: CashOut", output.ToString());
        Assert.Equal(1, Rows.childCount);
        // The remaining row moves up into the first slot at y 50.
        Assert.Equal(new Vector2(0, 50), Position(Rows, 0));

        // Declining removes the row without adding an employee.
        Do("click GameMenu/Interview/Contenders/0", "click " + Cv + "Decline");
        Assert.Equal(0, Rows.childCount);
        Assert.Single(Taskforces.employees);
    }

    [Fact]
    public void TeamsAreFormedByDragAndDrop() {
        Hire(2);
        Do("click GameMenu/TaskforcesButton");
        // Employee cards start at x -190, y -150 and sit 190 apart.
        Assert.Equal(new[] { new Vector2(-190, -150), new Vector2(0, -150) }, new[] { Position(Cards, 0), Position(Cards, 1) });
        // Pointing at one card's Info shows only that card's InfoPanel, which lists its strengths.
        Do("point GameMenu/Taskforces/Employees/1/Info");
        Assert.True(At("GameMenu/Taskforces/Employees/1/InfoPanel").activeSelf);
        Assert.False(At("GameMenu/Taskforces/Employees/0/InfoPanel").activeSelf);
        Assert.Contains(Taskforces.employees[1].strengths[0], Text("GameMenu/Taskforces/Employees/1/InfoPanel/Text"));

        ContenderData first = Taskforces.employees[0];
        // Dropping a card on Team0's placeholder moves that employee into the team and removes the
        // card; typing in Name renames the team.
        Do("drag GameMenu/Taskforces/Employees/0 GameMenu/Taskforces/Team0/Placeholder", "type GameMenu/Taskforces/Team0/Name Alfa");
        Assert.Equal(new[] { first }, Taskforces.taskForces[0].employees);
        Assert.Equal("Alfa", Taskforces.taskForces[0].taskforceName);
        Assert.Equal(1, Cards.childCount);

        // A drag with no target leaves the card and the employee where they were.
        Do("drag GameMenu/Taskforces/Employees/0");
        Assert.Single(Taskforces.employees);
        Assert.Equal(1, Cards.childCount);

        // Reopening the panel after the shop or the interview panel does not add duplicate cards.
        foreach (string button in new[] { "ShopButton", "InterviewButton" }) {
            Do("click GameMenu/" + button, "click GameMenu/TaskforcesButton");
            Assert.Equal(1, Cards.childCount);
        }
    }

    [Fact]
    public void ATeamIsSentToAJobSpotAndPaid() {
        Hire(1);
        TaskForceData team = FirstTeam(Taskforces.employees.ToArray());
        Do("wait 10");
        // After 10 seconds exactly one of the five spots is active, with TaskSound playing and its
        // Outline enabled.
        TaskObject[] active = new[] { "Office", "Factory", "Cleaner", "Shop", "Farm" }.Select(n => Get<TaskObject>("Tasks/" + n)).Where(t => t.IsActive).ToArray();
        Assert.Single(active);
        Assert.Contains("Sound: TaskSound", output.ToString());
        string spot = active[0].gameObject.name;
        Assert.True(Get<Outline>("Tasks/" + spot).enabled);

        Do("point Tasks/" + spot);
        // Hovering scales the marker to 1.5; a marker that is not hovered stays at 1.
        Assert.Equal(1.5f, At("Tasks/" + spot + "/Marker").transform.localScale.x);
        Do("press Mouse0");
        Assert.NotEqual("", Text("Tasks/" + spot + "/TaskCanvas/Background/Title"));
        Do("click Tasks/" + spot + "/TaskCanvas/Background/Choose taskforce");
        // Choose taskforce shows the first team's name.
        Assert.Equal(team.taskforceName, Text("Tasks/" + spot + "/TaskCanvas/Background/Choose taskforce/Text"));
        Do("click Tasks/" + spot + "/TaskCanvas/Background/Launch");
        // Launching shows the spot's Progress and marks Team0 as working, and a further press
        // closes the canvas.
        Assert.True(At("Tasks/" + spot + "/Progress").activeSelf);
        Assert.True(At("GameMenu/Taskforces/Team0/Working").activeSelf);
        Do("press Mouse0");
        Assert.False(At("Tasks/" + spot + "/TaskCanvas").activeSelf);

        // After the job's run the FinishCanvas description ends in "(+pay$)". Claiming frees the
        // team and deactivates the spot.
        Do("wait 20.1", "press Mouse0");
        string result = Text("Tasks/" + spot + "/FinishCanvas/Background/Description");
        int money = Player.Money;
        Do("click Tasks/" + spot + "/FinishCanvas/Background/Claim");
        Assert.EndsWith("(+" + (Player.Money - money) + "$)", result);
        Assert.False(team.isWorking);
        Assert.False(At("GameMenu/Taskforces/Team0/Working").activeSelf);
        Assert.False(active[0].IsActive);
    }

    [Fact]
    public void RewardsPayPassesOverThePassScoreTimesTheMultiplier() {
        // The Office job asks for schizophrenia and fears depression; the first difficulty row
        // sets the pass score to 1, so 3 + 3 - 1 = 5 passes are 4 over it.
        TaskForceData team = FirstTeam(Member(3, new[] { "Szkizofrén", "Nagyon szkizofrén", "OCD-s" }, new[] { "Depressziós", "Boreout" }));
        // With multiplier 1 the pay is a base of 50000 to 99999 plus 20000 for each pass over the
        // score: 4 × 20000 = 80000.
        Assert.InRange(OfficeJobPays(), 50000 + 4 * 20000, 99999 + 4 * 20000);
        Assert.Contains("Sound: CashIn", output.ToString());

        Tasks.rewardMultiplier = 1.2f;
        // At 1.2 both parts scale: the base becomes 60000 to 119999 and the bonus 4 × 20000 × 1.2
        // = 96000.
        Assert.InRange(OfficeJobPays(), 60000 + 96000, 119999 + 96000);

        team.employees[0] = Member(5, new[] { "OCD-s" }, new[] { "Depressziós" });
        // A five-star member with no wanted strength and the feared weakness earns nothing.
        Assert.Equal(0, OfficeJobPays());
    }

    [Fact]
    public void DifficultyStepsThroughItsRowsAndStaysAtTheLast() {
        var difficulty = Get<DifficultyManager>("Managers/DifficultyManager");
        var steps = new List<(int, int)>();
        // Waits add up to 0.1, 399.9, 400.1, 900.1, 1400.1, 1900.1 and 2900.1 seconds. The first
        // change falls between 399.9 and 400.1, and after the last row the values stay at (7, 12)
        // without exceptions.
        foreach (string wait in new[] { "0.1", "399.8", "0.2", "500", "500", "500", "1000" }) {
            Do("wait " + wait);
            steps.Add((difficulty.minPassScore, difficulty.maxPassScore));
        }
        Assert.Equal(new[] { (1, 1), (1, 1), (2, 4), (5, 6), (6, 9), (7, 12), (7, 12) }, steps);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void ShopSellsUpgradesAndTheWin() {
        Do("click GameMenu/ShopButton");
        Assert.Equal(new[] { Huf(5000000), Huf(200000), Huf(150000) }, new[] { "Win", "Inflation", "Marketing" }.Select(b => Text("GameMenu/Shop/" + b + "/Price")));
        Player.Money = 100000000;
        // Buying Inflation sets the reward multiplier to 1.2 and raises its price by half, from
        // 200000 to 300000.
        Do("click GameMenu/Shop/Inflation");
        Assert.Equal(1.2f, Tasks.rewardMultiplier);
        Assert.Equal(Huf(300000), Text("GameMenu/Shop/Inflation/Price"));
        Assert.Equal(100000000 - 200000, Player.Money);

        // Each Marketing purchase multiplies the price by 1.5 and truncates it to int: 150000,
        // 225000, 337500, 506250, 759375, 1139062, and so on.
        int price = 150000;
        for (int i = 0; i < 9; i++) {
            Do("click GameMenu/Shop/Marketing");
            price = (int)(price * 1.5f);
        }
        // Nine purchases take maxProgress to 10, after which the button is disabled and a further
        // click costs nothing.
        Assert.Equal(10, Tasks.maxProgress);
        Assert.Equal(Huf(price), Text("GameMenu/Shop/Marketing/Price"));
        int money = Player.Money;
        Do("click GameMenu/Shop/Marketing");
        Assert.False(Get<Button>("GameMenu/Shop/Marketing").interactable);
        Assert.Equal(money, Player.Money);

        // With enough money, Win loads the Victory scene.
        Do("click GameMenu/Shop/Win");
        Assert.Equal("Victory", Engine.sceneName);
    }

    [Fact]
    public void WinNeedsItsPriceAndDefeatReturnsToTheMainMenu() {
        // One below the 5000000 price, Win leaves the scene on Game.
        Player.Money = 4999999;
        Do("click GameMenu/ShopButton", "click GameMenu/Shop/Win");
        Assert.Equal("Game", Engine.sceneName);
        Do("click GameMenu/Shop/Defeat");
        Assert.Equal("Main Menu", Engine.sceneName);
    }

    [Fact]
    public void MoneyShowsInHungarianGroupingWithItsSounds() {
        // Starting money is 1000000, since adding 1000 shows 1 001 000 with non-breaking spaces as
        // group separators.
        Player.Money += 1000;
        Assert.Equal("1\u00a0001\u00a0000", Text("GameMenu/Money"));
        // Subtracting zero plays no sound, so the only cash sounds are CashIn for +1000 and
        // CashOut for -1, in that order.
        Player.Money -= 0;
        Player.Money -= 1;
        Assert.Equal(new[] { "Sound: CashIn", "Sound: CashOut" }, output.ToString().Split('\n').Where(l => l.StartsWith("Sound: Cash")).Select(l => l.Trim()));
    }

    [Fact]
    public void MusicButtonMutesAndUnmutes() {
        Do("click GameMenu/MusicButton");
        // The music button toggles the volume between 0 and 0.2.
        Assert.Equal(0, Get<AudioSource>("Managers/Music").volume);
        Do("click GameMenu/MusicButton");
        Assert.Equal(0.2f, Get<AudioSource>("Managers/Music").volume);
    }

    [Fact]
    public void CarsDriveFromPlaceToPlace() {
        var places = Enumerable.Range(0, 4).Select(i => At("Cars/Place" + i).transform.position).ToList();
        var reached = new HashSet<(string, Vector3)>();
        // 3000 steps of 0.02 seconds make 60 seconds. A car counts only when its position exactly
        // equals a place, and each car must reach at least three distinct places.
        for (int frame = 0; frame < 3000; frame++) {
            Do("wait 0.02");
            foreach (string car in new[] { "Car0", "Car1" }) {
                Vector3 position = At("Cars/" + car).transform.position;
                if (places.Contains(position)) {
                    reached.Add((car, position));
                }
            }
        }
        Assert.True(reached.Count(r => r.Item1 == "Car0") >= 3);
        Assert.True(reached.Count(r => r.Item1 == "Car1") >= 3);
    }

    [Fact]
    public void KeyOneLogsTheFirstTeam() {
        Hire(1);
        // Pressing Alpha1 prints each first-team member's lastname and firstname on its own line.
        Do("click GameMenu/TaskforcesButton", "drag GameMenu/Taskforces/Employees/0 GameMenu/Taskforces/Team0/Placeholder", "press Alpha1");
        ContenderData member = Taskforces.taskForces[0].employees[0];
        Assert.Contains(member.lastname + " " + member.firstname + "\n", output.ToString());
    }

    [Fact]
    public void DeclineMovesTheRowsBelowUpAndRenumbersThem() {
        AwaitApplicants(3);
        // The reference is taken before the decline, so it follows the old third row after it
        // moves to index 1.
        Contender last = Rows.GetChild(2).GetComponent<Contender>();
        Do("click GameMenu/InterviewButton", "click GameMenu/Interview/Contenders/1", "click " + Cv + "Decline");
        // Declining the middle of three rows moves the last row up to y -50 and changes its id
        // from 2 to 1.
        Assert.Equal(new[] { new Vector2(0, 50), new Vector2(0, -50) }, new[] { Position(Rows, 0), Position(Rows, 1) });
        Assert.Equal(new[] { 0, 1 }, new[] { Rows.GetChild(0).GetComponent<Contender>().id, last.id });
    }

    [Fact]
    public void AcceptWithTooLittleMoneyDoesNothing() {
        OpenCv(0);
        // With one less than the price, Accept changes nothing: the CV stays open, the row remains
        // and no money is spent.
        Player.Money = Row(0).price - 1;
        Do("click " + Cv + "Accept");
        Assert.True(At("GameMenu/Interview/CV").activeSelf);
        Assert.Equal(1, Rows.childCount);
        Assert.Empty(Taskforces.employees);
        Assert.Equal(Row(0).price - 1, Player.Money);
    }

    [Fact]
    public void AnEmptyQuestionIsIgnored() {
        OpenCv(0);
        // Asking with an empty input shows no answer and leaves the question unused.
        Do("click " + Cv + "Question", "click " + Cv + "QuestionPanel/Ask");
        Assert.False(At(Cv + "QuestionPanel/Answer").activeSelf);
        AssertQuestion(unused: true);
    }

    [Fact]
    public void ASpentQuestionStaysSpentAfterAnotherCv() {
        AwaitApplicants(2);
        OpenCv(0);
        Ask("Szeretsz dolgozni?");
        // The spent question belongs to applicant 0 only: applicant 1 still has one, and clicking
        // the disabled button makes the host print a refusal.
        Do("click " + Cv + "Close", "click GameMenu/Interview/Contenders/1");
        AssertQuestion(unused: true);
        Do("click " + Cv + "Close", "click GameMenu/Interview/Contenders/0");
        AssertQuestion(unused: false);
        Do("click " + Cv + "Question");
        Assert.Contains("Can't click " + Cv + "Question now", output.ToString());
    }

    [Fact]
    public void FirstNamesComeFromTheWomensAndTheMensList() {
        // With one name on each list, ten seeded applicants show both first names, so both the
        // women's and the men's lists are drawn from.
        WriteNames("Kiss", "Éva", "Ödön");
        AwaitApplicants(10);
        var firstnames = Enumerable.Range(0, 10).Select(i => Row(i).firstname).ToHashSet();
        Assert.Equal(new HashSet<string> { "Éva", "Ödön" }, firstnames);
    }

    [Fact]
    public void EmployeeCardsFillAThreeColumnGrid() {
        for (int i = 0; i < 4; i++) {
            Taskforces.employees.Add(Member(1, new string[0], new string[0]));
        }
        Do("click GameMenu/TaskforcesButton");
        // Cards form three columns 190 apart; the fourth card wraps to the next row, 260 lower.
        Assert.Equal(new[] { new Vector2(-190, -150), new Vector2(0, -150), new Vector2(190, -150), new Vector2(-190, -410) }, Enumerable.Range(0, 4).Select(i => Position(Cards, i)));
    }

    [Fact]
    public void AnUnlaunchedSpotTimesOutWithAPenaltyAndALaunchedOneCannot() {
        FirstTeam(Member(1, new string[0], new string[0]));
        // No other spot lights up, so no other penalty is charged meanwhile.
        Tasks.CancelInvoke();
        var factory = Get<TaskObject>("Tasks/Factory");
        factory.Activate();
        int money = Player.Money;
        // An unlaunched spot expires between 59.9 and 60.1 seconds and costs a penalty of 25000 to
        // 50000.
        Do("wait 59.9");
        Assert.True(factory.IsActive);
        Do("wait 0.2");
        Assert.False(factory.IsActive);
        Assert.InRange(money - Player.Money, 25000, 50000);

        factory.Activate();
        Launch("Factory");
        money = Player.Money;
        // Once launched, the Factory is still active after 61 seconds and no penalty is taken.
        Do("wait 61");
        Assert.True(factory.IsActive);
        Assert.Equal(money, Player.Money);

        // The Office refuses the team busy at the Factory, and its timeout leaves that team busy.
        Get<TaskObject>("Tasks/Office").Activate();
        Launch("Office");
        Do("wait 61");
        Assert.True(Taskforces.taskForces[0].isWorking);
    }

    [Fact]
    public void MovingOntoAnUnusableSpotSelectsNothing() {
        FirstTeam(Member(1, new string[0], new string[0]));
        Get<TaskObject>("Tasks/Office").Activate();
        // Pressing after the pointer has moved from the Office to the inactive Factory opens no
        // canvas and returns the Office marker to scale 1.
        Do("point Tasks/Office", "point Tasks/Factory", "press Mouse0");
        Assert.False(At("Tasks/Office/TaskCanvas").activeSelf);
        Assert.Equal(1f, At("Tasks/Office/Marker").transform.localScale.x);

        Get<TaskObject>("Tasks/Factory").Activate();
        Launch("Factory");
        // The same holds when the Factory is busy with a launched team.
        Do("point Tasks/Office", "point Tasks/Factory", "press Mouse0");
        Assert.False(At("Tasks/Office/TaskCanvas").activeSelf);
    }
}
