using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Lazily created singleton holding startup steps; it is not a MonoBehaviour, so it lives outside
/// any scene.
/// </summary>
public class LogicInitManager
{
    static LogicInitManager instance;

    public static LogicInitManager ins
    {
        get
        {
            if (instance == null)
                instance = new LogicInitManager();
            return instance;
        }
   
    }

    /// <summary>
    /// Called at startup and again each time the login scene is loaded. The first call builds
    /// GameCenter and its managers; a later one only attaches the login controller. A missing network
    /// is only logged, and startup continues either way.
    /// </summary>
    public void Init()
    {
        // The login scene loaded again starts PCGameMain again: GameCenter and the managers live on,
        // only the new login panel needs its controller.
        if (HeartManager.ins != null)
        {
            InitLogin();
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("网络不可用");
        }

        InitGameCenter();

        InitLogin();

        // Subscribed before any later scene load, so every load of "lobby" or "room" rebuilds the
        // UI layers. Only the first call gets here, so the handler is added once.
        SceneManager.sceneLoaded += InitUI;
        InitManager();
    }




    /// <summary>
    /// The GameCenter object survives scene loads, so its managers exist once for the whole session
    /// and must not be added again.
    /// </summary>
    void InitGameCenter()
    {
        var gc = new GameObject("GameCenter");
        GameObject.DontDestroyOnLoad(gc);
        gc.AddComponent<HeartManager>();
        gc.AddComponent<CoroutineManager>();
        gc.AddComponent<TimerManager>();
        gc.AddComponent<App2UnityController>();
    }

    void Test()
    {
        CoroutineManager.ins.StartCoroutine(CreateAccount());
    }

    IEnumerator CreateAccount()
    {
        byte[] postBytes=PhpInfoFactory.CreateAccountForm("reg", "testuser1", "<password>", "", 0,
            "", Common.GetRandomImei(), "", "",SystemInfo.deviceModel,SystemInfo.deviceUniqueIdentifier);
        WWW www = new WWW(Common.server_ip + "account/createAccount",postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            
            object jd = JsonHelper.Decode<object>(www.text);
            Debug.Log(www.text);
            Debug.Log(Util.StringToUnicode(www.text));

        }
        else
        {
            Debug.Log(www.error);
        }
    }


    /// <summary>
    /// Only attaches the controller if a "LoginPanel" object exists in the currently loaded scene;
    /// otherwise nothing happens.
    /// </summary>
    void InitLogin()
    {
        GameObject loginPanel = GameObject.Find("LoginPanel");
        if (loginPanel != null)
        {
            loginPanel.AddComponent<LoginController>();
        }
    }

    /// <summary>
    /// Runs on every scene load. Existing UI is cleared first, then a full-screen uiLayer with
    /// baseUi and sceneMenuLayer children is built under the scene canvas. Scenes other than lobby
    /// and room get no layers.
    /// </summary>
    void InitUI(Scene scence, LoadSceneMode mod)
    {
        GameObject SceneCanvas=null;

        UIManager.ins.QuitAllRemoveAllUI();
        if (scence.name == "lobby")
        {
            SceneCanvas = GameObject.Find("lobbyCanvas");
        }
        else if (scence.name == "room")
        {
           

            // If this canvas is missing, SceneCanvas stays null and the SetParent call below
            // throws.
            SceneCanvas = GameObject.Find("UI/Canvas");
        }
        else
        {
            return;
        }

        GameObject uiLayer = new GameObject("uiLayer");
        RectTransform rect = uiLayer.AddComponent<RectTransform>();
        uiLayer.transform.SetParent(SceneCanvas.transform);
        // Reset the scale after parenting so the layer keeps canvas units rather than inheriting a
        // scaled size.
        uiLayer.transform.localScale = Vector3.one;
        // Zero offsets with anchors at 0 and 1 stretch the rect to fill its parent exactly.
        rect.anchorMin = new Vector2(0f, 0f);
        rect.anchorMax = new Vector2(1, 1);
        rect.offsetMin = new Vector2(0f, 0f);
        rect.offsetMax = new Vector2(0, 0);
        UIManager.ins.uiLayer = uiLayer;


        GameObject baseUi = new GameObject("baseUi");
        rect = baseUi.AddComponent<RectTransform>();
        baseUi.transform.SetParent(uiLayer.transform);
        baseUi.transform.localScale = Vector3.one;
        rect.anchorMin = new Vector2(0f, 0f);
        rect.anchorMax = new Vector2(1, 1);
        rect.offsetMin = new Vector2(0f, 0f);
        rect.offsetMax = new Vector2(0, 0);
        UIManager.ins.baseUiLayer = baseUi;

        GameObject sceneMenuLayer = new GameObject("sceneMenuLayer");
        rect = sceneMenuLayer.AddComponent<RectTransform>();
        sceneMenuLayer.transform.SetParent(uiLayer.transform);
        sceneMenuLayer.transform.localScale = Vector3.one;
        rect.anchorMin = new Vector2(0f, 0f);
        rect.anchorMax = new Vector2(1, 1);
        rect.offsetMin = new Vector2(0f, 0f);
        rect.offsetMax = new Vector2(0, 0);
        UIManager.ins.sceneMenuLayer = sceneMenuLayer;


        // Runs only after both child layers are assigned to UIManager, so InitMgr sees a complete
        // layer set.
        UIManager.ins.InitMgr(uiLayer.transform, null);
    }


    /// <summary>
    /// Initialises the data singletons in this fixed order once at startup.
    /// </summary>
    void InitManager()
    {
        RoomMenuDataLogic.ins.InitEvents();
        RoleInfoDataLogic.ins.Init();
        ConfigManager.ins.Init();
        HuPaiTipDataLogic.ins.InitMJSprites();
    }
}
