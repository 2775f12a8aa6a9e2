/*
 * Checks that startup copies the four word lists from the content folder into the persistent
 * folder and then shows the main menu. A later start whose downloads fail keeps the earlier files.
 * Quit ends the program and Play opens the Game scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void StartupDownloadsTheWordListsThenOpensTheMainMenu() {
        foreach (string name in new[] { "f_firstnames.txt", "m_firstnames.txt", "lastnames.txt", "domains.txt" }) {
            Assert.Equal(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "content", name)), File.ReadAllText(Path.Combine(Application.persistentDataPath, name)));
        }
        Assert.Equal("Main Menu", Engine.sceneName);

        // A start whose downloads fail keeps the lists of the earlier start.
        string folder = UnityWebRequest.contentFolder;
        // The shown code never creates this folder, so the downloads fail; the real folder is
        // restored before the check.
        UnityWebRequest.contentFolder = Path.Combine(Application.persistentDataPath, "offline");
        Engine.Load("Startup");
        Do("wait 0.2");
        UnityWebRequest.contentFolder = folder;
        Assert.Equal(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "content", "domains.txt")), File.ReadAllText(Path.Combine(Application.persistentDataPath, "domains.txt")));
    }

    [Fact]
    public void PlayOpensTheGameAndQuitEndsTheProgram() {
        bool quit = false;
        // Quitting is detected through Application.quitting.
        Application.quitting += () => quit = true;
        Do("click MainMenu/Quit");
        Assert.True(quit);
        Do("click MainMenu/Play");
        Assert.Equal("Game", Engine.sceneName);
    }
}
