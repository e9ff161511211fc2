// The start: starts the server stand-in, builds the login scene as the engine would, logs in with the
// name and password given, steps frames until the dashboard shows (or an error does) and prints what the
// screen holds.
using System;
using SchoolServer;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: dotnet run --project example -- NAME PASSWORD");
            return 2;
        }
        using (var server = new SchoolServerHost(SchoolServerHost.FreePort()))
        {
            server.Start();
            Environment.SetEnvironmentVariable("SCHOOL_SERVER", server.BaseUrl);
            Scenes.Register();
            SceneManager.LoadScene(0);
            EngineLoop.Step();

            var login = UnityEngine.Object.FindObjectOfType<LogIn>();
            login.userInputField.Type(args[0]);
            login.passFieldLogIn.Type(args[1]);
            login.submitButtonLogIn.Press();
            EngineLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1 || login == null || login.ER1.activeSelf || login.ER2.activeSelf, 500);
            EngineLoop.Step();

            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                Console.WriteLine("Dashboard shown. Profile: " + UnityEngine.Object.FindObjectOfType<CheckAccountScript>().ProfileName.text);
                var lang = UnityEngine.Object.FindObjectOfType<LanguageManager>();
                Console.WriteLine("Language: " + lang.CurrentLanguage.Language + ", section: " + lang.CurrentSection);
                return 0;
            }
            foreach (var error in new[] { login.ER1, login.ER2 })
                if (error.activeSelf) Console.WriteLine("Error shown: " + error.GetComponent<TMP_Text>().text);
            return 1;
        }
    }
}
