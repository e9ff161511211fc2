// The engine's part for the first two scenes: the objects the login scene (build index 0) and the
// dashboard (build index 1) hold, their fields set and their events joined as the Inspector does.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        EngineLoop.RegisterScene(0, "LogIn", BuildLogIn);
        EngineLoop.RegisterScene(1, "Dashboard", BuildDashboard);
    }

    public static T Ui<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static void BuildLogIn()
    {
        var canvas = Ui<Canvas>("Canvas");
        new GameObject("EventSystemChecker").AddComponent<EventSystemChecker>();
        var login = canvas.gameObject.AddComponent<LogIn>();
        login.userInputField = Ui<TMP_InputField>("UserInput", canvas.transform);
        login.passFieldLogIn = Ui<TMP_InputField>("Password", canvas.transform);
        login.submitButtonLogIn = Ui<Button>("Submit", canvas.transform);
        login.submitButtonLogIn.interactable = false;
        login.submitButtonLogInImage = login.submitButtonLogIn.gameObject.AddComponent<Image>();
        login.ER1 = Ui<TextMeshProUGUI>("ER1", canvas.transform).gameObject;
        login.ER2 = Ui<TextMeshProUGUI>("ER2", canvas.transform).gameObject;
        login.ER1.GetComponent<TMP_Text>().text = "Wrong password";
        login.ER2.GetComponent<TMP_Text>().text = "User not found";
        login.ER1.SetActive(false);
        login.ER2.SetActive(false);
        login.Dashboard = canvas.gameObject.AddComponent<levelloadMain>();
        login.Dashboard.loadingScreen = Ui<Image>("LoadingScreen", canvas.transform).gameObject;
        login.Dashboard.slider = Ui<Slider>("Slider", login.Dashboard.loadingScreen.transform);
        login.Dashboard.loadingScreen.SetActive(false);
        login.userInputField.onValueChanged.AddListener(_ => login.VerifyInputs1());
        login.passFieldLogIn.onValueChanged.AddListener(_ => login.VerifyInputs1());
        login.submitButtonLogIn.onClick.AddListener(login.CallLogIn);
        canvas.gameObject.AddComponent<InputSubmit>().submitButton = login.submitButtonLogIn;
        Ui<Button>("Quit", canvas.transform).onClick.AddListener(canvas.gameObject.AddComponent<QuiteApp>().OnQuiteButtonClicked);
    }

    static void BuildDashboard()
    {
        var canvas = Ui<Canvas>("Canvas");
        new GameObject("EventSystemChecker").AddComponent<EventSystemChecker>();
        canvas.gameObject.AddComponent<CheckAccountScript>().ProfileName = Ui<TextMeshProUGUI>("ProfileName", canvas.transform);
        var logout = Ui<Button>("LogOut", canvas.transform);
        logout.onClick.AddListener(logout.gameObject.AddComponent<LogOutDashboard>().Endsession);
    }
}
