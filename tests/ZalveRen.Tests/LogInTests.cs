/*
 * Drives the log-in scene, the log-out button, small UI helpers, the prototype network scripts and
 * the console entry point through the EngineTest harness. Most tests start a local server, open
 * scene 0 with OpenLogIn, type into the fields and step frames before checking DBManager, the
 * error objects and the active scene. The server-down test aims the client at an unused port
 * instead, and the last test runs Program.Main with console output captured.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LogInTests : EngineTest
{
    LogIn OpenLogIn()
    {
        // Scene loads take effect on the next frame, so one Step runs before FindObjectOfType
        // looks for the LogIn component of build index 0.
        Scenes.Register();
        SceneManager.LoadScene(0);
        EngineLoop.Step();
        return UnityEngine.Object.FindObjectOfType<LogIn>();
    }

    [Fact]
    public void GoodNameAndPasswordLoadTheDashboardWithTheProfileName()
    {
        StartServer();
        var login = OpenLogIn();
        // The full address is typed, but the assertion below expects only the part before the @ as
        // the stored username.
        login.userInputField.Type("student@school.example");
        login.passFieldLogIn.Type("secret123");
        login.CallLogIn();
        EngineLoop.Step();
        Assert.Equal("student", DBManager.username);
        // The loading screen is up one frame after CallLogIn. Three more frames must move the
        // slider to at least 0.1, and RunUntil allows up to 100 frames for scene 1 to become
        // active.
        Assert.True(login.Dashboard.loadingScreen.activeSelf);
        EngineLoop.Step(3);
        Assert.InRange(login.Dashboard.slider.value, 0.1f, 1f);
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 100));
        EngineLoop.Step();
        Assert.Equal("Student", UnityEngine.Object.FindObjectOfType<CheckAccountScript>().ProfileName.text);
    }

    [Fact]
    public void WrongPasswordShowsER1AndUnknownUserShowsER2()
    {
        StartServer();
        var login = OpenLogIn();
        // A known name with a wrong password must show only ER1. The unknown name that follows
        // must show only ER2 and switch ER1 off again. Neither attempt may set DBManager.username.
        login.userInputField.Type("student");
        login.passFieldLogIn.Type("nope!");
        login.CallLogIn();
        EngineLoop.Step();
        Assert.True(login.ER1.activeSelf);
        Assert.False(login.ER2.activeSelf);
        login.userInputField.Type("nobody");
        login.CallLogIn();
        EngineLoop.Step();
        Assert.True(login.ER2.activeSelf);
        Assert.False(login.ER1.activeSelf);
        Assert.Null(DBManager.username);
    }

    [Fact]
    public void ServerDownLogsTheErrorAndChangesNothing()
    {
        // StartServer is not called here: SCHOOL_SERVER names a free local port with no listener.
        // After 21 frames the test expects an "Error: " log and no error object, loading screen or
        // scene change.
        Environment.SetEnvironmentVariable("SCHOOL_SERVER", "http://127.0.0.1:" + SchoolServer.SchoolServerHost.FreePort());
        var login = OpenLogIn();
        login.userInputField.Type("student");
        login.passFieldLogIn.Type("secret123");
        login.CallLogIn();
        EngineLoop.Step();
        EngineLoop.Step(20);
        Assert.Contains(EngineLoop.Logs, l => l.StartsWith("Error: "));
        Assert.False(login.ER1.activeSelf || login.ER2.activeSelf || login.Dashboard.loadingScreen.activeSelf);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SubmitIsEnabledOnlyWithThreeCharactersInBothFields()
    {
        var login = OpenLogIn();
        // The button needs three characters in each field: "ab" with "secret" leaves it off, "abc"
        // turns it on, and "se" as the password turns it off again.
        login.userInputField.Type("ab");
        login.passFieldLogIn.Type("secret");
        Assert.False(login.submitButtonLogIn.interactable);
        login.userInputField.Type("abc");
        Assert.True(login.submitButtonLogIn.interactable);
        login.passFieldLogIn.Type("se");
        Assert.False(login.submitButtonLogIn.interactable);
    }

    [Fact]
    public void TabMovesFocusAndEnterLogsIn()
    {
        StartServer();
        var login = OpenLogIn();
        // The text is set directly rather than typed, so only the key handling is tested. Tab is
        // held for one frame and released before Return is pressed, and two frames let the log-in
        // finish.
        login.userInputField.text = "student";
        login.passFieldLogIn.text = "secret123";
        login.userInputField.Select();
        Input.SetKey(KeyCode.Tab, true);
        EngineLoop.Step();
        Input.SetKey(KeyCode.Tab, false);
        Assert.True(login.passFieldLogIn.isFocused);
        Input.SetKey(KeyCode.Return, true);
        EngineLoop.Step(2);
        Assert.Equal("student", DBManager.username);
    }

    [Fact]
    public void LogOutClearsTheUserAndLoadsTheLogInScene()
    {
        Scenes.Register();
        // A user is set before scene 1 loads, so the log-out button has someone to clear. One
        // frame later LoggedIn must be false and scene 0 active.
        DBManager.username = "student";
        SceneManager.LoadScene(1);
        EngineLoop.Step();
        UnityEngine.Object.FindObjectOfType<LogOutDashboard>().GetComponent<Button>().Press();
        EngineLoop.Step();
        Assert.False(DBManager.LoggedIn);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void InputSubmitFiresTheButton()
    {
        var submit = Make<InputSubmit>();
        submit.submitButton = Make<Button>();
        int clicks = 0;
        submit.submitButton.onClick.AddListener(() => clicks++);
        submit.InvokeSubmitButton();
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void PrototypeLogInVersionCheckAndWebScriptLogWhatTheServerAnswers()
    {
        StartServer();
        var gpt = Make<LogInGPT>();
        gpt.usernameField = Make<TMP_InputField>();
        gpt.passwordField = Make<TMP_InputField>();
        gpt.usernameField.text = "student";
        gpt.passwordField.text = "secret123";
        gpt.LoginButtonClicked();
        EngineLoop.Step(2);
        // LogInGPT runs without a scene; each click gets two frames before its log line is
        // checked.
        Assert.Contains("User exists!", EngineLoop.Logs);
        gpt.passwordField.text = "bad";
        gpt.LoginButtonClicked();
        EngineLoop.Step(2);
        Assert.Contains("Wrong password!", EngineLoop.Logs);

        Make<VersionCheckScript>().CallCheckVerision();
        EngineLoop.Step();
        // The version response must contain a "|". WebScript needs no call: two frames after it is
        // created, it must have logged the "text|" line of school-data.txt, and Substring(5)
        // strips that five-character prefix.
        Assert.Contains(EngineLoop.Logs, l => l.StartsWith("Response: ") && l.Contains("|"));
        Make<WebScript>();
        EngineLoop.Step(2);
        Assert.Contains(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "school-data.txt")).First(l => l.StartsWith("text|")).Substring(5), EngineLoop.Logs);
    }

    [Fact]
    public void QuitAndEventSystemChecker()
    {
        Make<QuiteApp>().OnQuiteButtonClicked();
        Assert.True(Application.QuitCalled);
        Make<EventSystemChecker>();
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<EventSystem>());
        Assert.True(UnityEngine.Object.FindObjectOfType<StandaloneInputModule>().forceModuleActive);
        // A second EventSystemChecker must not add another EventSystem.
        Make<EventSystemChecker>();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<EventSystem>());
    }

    [Theory]
    [InlineData("student", "secret123", 0, "Profile: Student")]
    [InlineData("student", "wrong", 1, "Error shown: Wrong password")]
    public void TheStartLogsInAndPrintsTheScreen(string name, string password, int code, string shown)
    {
        // Console.Out is restored in finally, so a failing Main call cannot leave later tests
        // writing into this buffer. Exit code 0 pairs with the profile line and 1 with the
        // wrong-password message.
        var output = new StringWriter();
        var old = Console.Out;
        Console.SetOut(output);
        try { Assert.Equal(code, Program.Main(new[] { name, password })); }
        finally { Console.SetOut(old); }
        Assert.Contains(shown, output.ToString());
    }
}
