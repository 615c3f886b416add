/*
 * Sets up a persistent Unity object that serves as the global entry point. Awake publishes it
 * through the static Instance, keeps it alive across scene loads and stops the screen from
 * sleeping, and Start initializes the resource, network and scene managers plus language and sound
 * data. Each frame it drives the frame refresh manager and then raises the public update
 * delegates, so other code joins the loop by adding handlers instead of owning a MonoBehaviour.
 * Quitting or a network disconnect tears the managers down and destroys the object, and subclasses
 * can override the virtual hooks.
 */
using UnityEngine;
using BrateLix.LocalData;
using BrateLix.Net;
using BrateLix.Resources;
using BrateLix.Scene;



public delegate void ChangeEvent(object nowValue, object lastValue);

public class MainManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance returns null to any caller that runs before this component's
    /// Awake.
    /// </summary>
    private static MainManager instance;
    private int curentSenceId;
    private GameState _gameState;
    private GameScene currentSence;

    public DelegateEvent OnUpdateDelegateEvent;
    public DelegateEvent OnFixedUpdateDelegateEvent;

    public DelegateEvent OnGameStartDelegateEvent;

    public DelegateEvent OnDataInited;

    public DelegateEvent OnDelayCallDelegateEvent;

    public DelegateEvent OnGameBackHomeDelegateEvent;
    public DelegateEvent OnGameComeBackDelegateEvent;

    public bool isInitData
    {
        get { return _isInitData; }
        set { _isInitData = value; }
    }

    public GAME_MODEL gameModel;
    protected bool _isInitData = false;

    //基础组件初始化
    private readonly LocalDataManager dataBaseManager = LocalDataManager.Instance;//游戏数据管理类
    /// <summary>
    /// These fields read each manager's Instance when the component is constructed, before Awake,
    /// so those singletons must already be usable at that point.
    /// </summary>
    private readonly NetManager networkManager = NetManager.Instance;//网络管理类
    private readonly ResourcesManager resourcesManager = ResourcesManager.Instance;//资源管理类
    private readonly GameManager _gameManager = GameManager.Instance; //场景管理类
    private readonly NotificationCenter notificationCenter = NotificationCenter.Instance; //c#消息中心



    public MainManager()
    {

    }

    public static MainManager Instance
    {
        get { return instance; }
    }

    public LocalDataManager DataBaseManager
    {
        get { return dataBaseManager; }
    }

    public NetManager NetworkEngine
    {
        get { return networkManager; }
    }

    public ResourcesManager ResourcesManager
    {
        get { return resourcesManager; }
    }

    public NotificationCenter NotificationCenter
    {
        get { return notificationCenter; }
    }

    public int CurentSenceId
    {
        get { return curentSenceId; }
        set { this.curentSenceId = value; }
    }

    public GameScene CurentSence
    {
        get { return currentSence; }
        set { currentSence = value; }
    }

    public GameState gameState
    {
        get { return _gameState; }
        set { _gameState = value; }
    }


    #region MonoBehaviour相关方法

    void Awake()
    {
        Application.runInBackground = true;
        // A second MainManager running Awake would overwrite this reference.
        instance = this;
        DontDestroyOnLoad(this);
        // Registers this component with the frame refresh manager, whose RunUpdate is then driven
        // from Update.
        Welrinex.GameBase.SDK.FrameRefreshManager.Instance.MainMonoScript = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        // The managers are initialized before this object is added to the pay and platform
        // managers.
        OnInitialize();
        SDK.Pay.PayManager.Instance.Add(this.gameObject);
        BralaVio.FightCorpse.Platform.PlatformManager.Instance.Add(this.gameObject);

        SDK.UMeng.AnalysisManager.Instance.Init();

    }

    void Update()
    {
        // Runs the frame refresh manager before the OnUpdate handlers each frame.
        Welrinex.GameBase.SDK.FrameRefreshManager.Instance.RunUpdate();
        OnUpdate();
    }

    void FixedUpdate()
    {
        OnFixedUpdate();
    }

    void OnApplicationQuit()
    {
        SDK.UMeng.AnalysisManager.Instance.OnExit();
        OnDispose();
    }

    void OnApplicationFocus(bool isFocus)
    {
        // Gaining focus raises the come-back handlers, and losing focus raises the back-home
        // handlers.
        if(isFocus)
        {
            SDK.UMeng.AnalysisManager.Instance.OnPause();
            OnGameComeBack();
        }
        else
        {
            SDK.UMeng.AnalysisManager.Instance.OnResume();
            OnGameBackHome();
        }
    }

    void OnApplicationPause(bool isPause)
    {

    }

    #endregion

    #region 游戏管理核心方法

    //游戏初始化方法
    public virtual void OnInitialize()
    {
        resourcesManager.Initialize(); //资源管理
        networkManager.Initialize(); //网络管理
        _gameManager.Initialize(); //场景管理
        BralaVio.FightCorpse.Common.LanguageManager.Instance.InitData();
        BralaVio.FightCorpse.Audio.SoundsManager.Instance.InitData();
    }

    //游戏更新
    public virtual void OnUpdate()
    {
        if (OnUpdateDelegateEvent != null)
        {
            OnUpdateDelegateEvent();
        }
    }

    //游戏定点更新
    public virtual void OnFixedUpdate()
    {
        if (OnFixedUpdateDelegateEvent != null)
        {
            OnFixedUpdateDelegateEvent();
        }
    }

    //游戏清理
    public virtual void OnDispose()
    {
        // Teardown runs network first and resources last, which differs from the initialization
        // order. Destroying both the component and its GameObject removes the object kept alive by
        // DontDestroyOnLoad.
        networkManager.UnInitialize();
        _gameManager.UnInitialize();
        resourcesManager.UnInitialize();
        Destroy(this);
        Destroy(gameObject);
    }

    //游戏网络断开
    public virtual void OnDisconnect()
    {
        OnDispose();
    }

    //初始化游戏数据
    public virtual void InitData()
    {

    }

    #endregion

    #region 界面

    public virtual void ShowLoginScene()
    {

    }

    public virtual void ShowCreateRoleScene()
    {

    }

    #endregion

    public virtual void LoadSence()
    {
        // Passes currentSence to the scene manager's loader and runs it as a coroutine on this
        // object, so CurentSence must be set first, and destroying this object stops the load.
        StartCoroutine(SceneManager.Instance.LoadSence(currentSence));
    }

    //退出游戏
    public virtual void Logout()
    {

    }

    public virtual void OnEntedSence(int senceId, int type)
    {

    }

    //暂停游戏
    public void PauseGame()
    {
        // A time scale of 0 also stops FixedUpdate, so OnFixedUpdateDelegateEvent handlers pause
        // too, while Update and its handlers keep running.
        Time.timeScale = 0.0f;
    }

    //继续游戏
    public void ResumeGame()
    {
        Time.timeScale = 1.0f;
    }

    public void DelayCall(float delay)
    {
        // Invoke finds OnDelayCall by name, so renaming that method breaks this without a compile
        // error. Because the handlers are cleared after the first run, calling DelayCall(1) then
        // DelayCall(2) fires them once at 1 second and does nothing at 2.
        Invoke("OnDelayCall", delay);
    }

    private void OnDelayCall()
    {
        if (OnDelayCallDelegateEvent != null)
        {
            OnDelayCallDelegateEvent();
            OnDelayCallDelegateEvent = null;
        }
    }

    private void OnGameBackHome()
    {
        if(OnGameBackHomeDelegateEvent!=null)
        {
            OnGameBackHomeDelegateEvent();
        }
    }

    private void OnGameComeBack()
    {
        if(OnGameComeBackDelegateEvent!=null)
        {
            OnGameComeBackDelegateEvent();
        }
    }

    public virtual void ExitGame()
    {
        Application.Quit();
    }
}
