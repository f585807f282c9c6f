/*
 * Drives the loading screen and scene changes. Loading events add loader nodes to one
 * LoadingWorker per category, each adding its count to a shared maxCount; a DoStart event raises
 * the shield and calls StartLoad, which readies every worker and runs PerformLoad, stepping each
 * worker's Load in category order and turning the integer counts it yields into the percentage
 * label and five lights. LoadIngame, LoadLobby and LoadLogin first run ReadyNewScene, which shows
 * the screen, loads the ABDestroyer scene and waits for AssetManager, then load the target scene
 * additively. Init resets the counters, hides the UI and stops every coroutine of this component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RALNEZO;

namespace RALNEZO
{
public class LoadingCon : MonoBehaviour, EventManager.IHandler
{
    /// <summary>
    /// Pairs a LoadingWorker with its category and a waiting flag that OnEvent checks before
    /// starting a load.
    /// </summary>
    public class Worker
    {
        public Loading.Cat category;
        public bool waiting;
        public LoadingWorker worker = new LoadingWorker ();
        public Worker(Loading.Cat cat)
        {
            category = cat;
        }
    }
    
    /// <summary>
    /// A SortedDictionary, so PerformLoad visits the workers in ascending Loading.Cat order; it is
    /// filled with six categories in Awake and set to null in OnDestroy.
    /// </summary>
    public SortedDictionary<Loading.Cat, Worker> workers = new SortedDictionary<Loading.Cat, Worker>();
    /// <summary>
    /// Static mirror of whether the shield is up; Show, Init, InstantShield and the shield events
    /// set it.
    /// </summary>
    public static bool isBusy;
    public static Define.Scene currentScene;
    public GameObject shield;
    public GameObject instantShield;
    public GameObject myCamara;
    public GameObject net;
    public GameObject local;
    public GameObject loadingScreen;
    public GameObject loadingTipRoot;
    public UILabel lBTip;
    public UILabel lblProgress;
    public UILabel lblloading;
    public GameObject light20;
    public GameObject light40;
    public GameObject light60;
    public GameObject light80;
    public GameObject light100;
    private UIPanel panel;
    /// <summary>
    /// maxCount is the sum of counts registered since the last Init and curCount the progress
    /// gathered so far; UpdateProgressUI divides them, and Init sets both to 0 from Awake on.
    /// </summary>
    private int maxCount = 1;
    private int curCount = 0;
    /// <summary>
    /// Set by OnLoading; while it is true, PerformLoad ends without calling Init, so the screen
    /// stays up.
    /// </summary>
    private bool isMovingStage = false;
    /// <summary>
    /// Stays true until a load finishes with Lobby as the current scene; while true, ReadyNewScene
    /// hides the tip and Show picks the login label.
    /// </summary>
    private bool isFirstLoad   = true;
    
    /// <summary>
    /// timeout sums the real seconds spent unconnected, measured from lastTime; isPopup keeps
    /// Connect from opening a second message box while one is open.
    /// </summary>
    private float timeout = 0f;
    private bool  isPopup = false;
    private float lastTime = 0f;

	/// <summary>
	/// Assigned in Awake, not in CREATE.
	/// </summary>
	public static LoadingCon Inst = null;
    /// <summary>
    /// Instantiates the loading prefab only while Inst is still null.
    /// </summary>
    public static void CREATE()
    {
		if(null == Inst)
		{
	        GameObject prefab = Resources.Load("UI/00Loading/01Main_Loading") as GameObject;
	        GameObject loadingUI =  Instantiate(prefab) as GameObject;
	        loadingUI.name = "LoadingUI";
	    }
	}

    /// <summary>
    /// 로딩 상태 체크 함수
    /// </summary>
    public LoadingWorker.State GetState(RALNEZO.Loading.Cat cat) 
    {
        // Throws for a category not added in Awake, and fails once OnDestroy has set workers to
        // null.
        return workers[cat].worker.state;
    }

    public void UndyingDestroy()
    {
        GameObject.DestroyImmediate(this.gameObject);
    }

    void OnApplicationQuit()
    {
        GameObject.DestroyImmediate(this.gameObject);
    }

    void Awake()
    {
		Inst = this;
        // Keeps this object alive across the non-additive LoadLevel calls in LoadAB and
        // ReadyNewScene.
        DontDestroyOnLoad(this);
        panel = GetComponent<UIPanel>();
        Evaluation.ASSERT(panel);
        Evaluation.ASSERT(shield);
        Evaluation.ASSERT(instantShield);
        Evaluation.ASSERT(net);
        Evaluation.ASSERT(loadingScreen);
        Evaluation.ASSERT(loadingTipRoot);
        Evaluation.ASSERT(lblProgress);
        Evaluation.ASSERT(lBTip);
        Evaluation.ASSERT(light20);
        Evaluation.ASSERT(light40);
        Evaluation.ASSERT(light60);
        Evaluation.ASSERT(light80);
        Evaluation.ASSERT(light100);

        loadingTipRoot.SetActive(false);
        // Subscribes to six event types; OnDestroy unregisters the same six.
        RALNEZO.Loading.Register(this);
        RALNEZO.GoToLobby.Register(this);
        RALNEZO.WaitNetwork.Register(this);
        RALNEZO.StartGameMode.Register(this);
        RALNEZO.StageSelected.Register(this);
        RALNEZO.LoadingShieldAction.Register (this);

        workers[RALNEZO.Loading.Cat.Table]       = new Worker(RALNEZO.Loading.Cat.Table);
        workers[RALNEZO.Loading.Cat.Login]       = new Worker(RALNEZO.Loading.Cat.Login);
        workers[RALNEZO.Loading.Cat.Ingame]      = new Worker(RALNEZO.Loading.Cat.Ingame);
        workers[RALNEZO.Loading.Cat.Lobby]       = new Worker(RALNEZO.Loading.Cat.Lobby);
        workers[RALNEZO.Loading.Cat.StageList]   = new Worker(RALNEZO.Loading.Cat.StageList);
        workers[RALNEZO.Loading.Cat.Common]      = new Worker(RALNEZO.Loading.Cat.Common);

        // Each worker starts with an empty node list and State.None.
        foreach(KeyValuePair<RALNEZO.Loading.Cat, Worker> kv in workers)
        {
            Worker one = kv.Value;
            one.worker.Open (one.category);
            one.waiting = false;
        }

        SetNetworkWaitingUI(false);
        // Init moves maxCount from its initial 1 to 0 and hides the UI; its StopAllCoroutines also
        // stops the Connect coroutine that SetNetworkWaitingUI may have just started.
        Init(false);
        instantShield.SetActive(false);
        isBusy = false;
    }

    void OnDestroy()
    {
        Dev.Log.Normal("Destroying " + this.gameObject.name);

        RALNEZO.Loading.Unregister(this);
        
        RALNEZO.GoToLobby.Unregister(this);
        RALNEZO.WaitNetwork.Unregister(this);
        RALNEZO.StartGameMode.Unregister(this);
        RALNEZO.StageSelected.Unregister(this);
        RALNEZO.LoadingShieldAction.Unregister(this);

        // Stops PerformLoad and Connect before the workers they step are closed.
        StopAllCoroutines();

        if(workers != null)
        {
            foreach(KeyValuePair<RALNEZO.Loading.Cat, Worker> kv in workers)
            {
                Worker one = kv.Value;
                one.worker.Close ();
                one.waiting = false;
            }
            workers.Clear();
            workers = null;
        }

        panel = null;
        net = null;
    }

    #region handler_stuffs
    public void OnEvent(IEvent iEvent)
    {
        if(iEvent is StageSelected)
        {
            shield.SetActive(true);
            isBusy = true;
        }
        else if(iEvent is LoadingShieldAction)
        {
            LoadingShieldAction e = iEvent as LoadingShieldAction;
            shield.SetActive(e.active);
            isBusy = e.active;
        }
        else if(iEvent is StartGameMode)
        {
            StartGameMode param = iEvent as StartGameMode;
            // A StartGameMode event without a mode is ignored.
            if(null == param.mode)
            {
                return;
            }
            StartCoroutine(LoadIngame(param.mode));
        }
        else if(iEvent is GoToLobby)
        {
            LoadLobby();
        }
        else if(iEvent is WaitNetwork)
        {
            WaitNetwork evt = iEvent as WaitNetwork;
            SetNetworkWaitingUI(evt.waiting);
        }
        else if(iEvent is Loading)
        {
            Loading evt = iEvent as Loading;
            // Both DoStart and Regist add the loader node and its count to the total; only DoStart
            // goes on to start loading.
            if(evt.step == Loading.Step.DoStart || evt.step == Loading.Step.Regist)
            {
                workers[evt.cat].worker.Register(evt);
                maxCount += evt.count;

                if(evt.step == Loading.Step.DoStart)
                {
                    shield.SetActive(true);
                    isBusy = true;

                    // StartLoad runs only if no worker still has waiting set, after which all the
                    // flags are cleared. Example: two Regist events with counts 3 and 4 followed
                    // by a DoStart with 5 give maxCount 12 for that load.
                    workers[evt.cat].waiting = false;
                    bool isWaiting = false;
                    foreach(KeyValuePair<Loading.Cat, Worker> kv in workers)
                    {
                        isWaiting |= kv.Value.waiting;
                    }
                    if(!isWaiting)
                    {
                        foreach(KeyValuePair<Loading.Cat, Worker> kv in workers)
                        {
                            kv.Value.waiting = false;
                        }
                        StartLoad(evt.progressBar);
                    }
                }
            }
        }
    }
    #endregion

    #region instant_shield
    public void InstantShield(bool block)
    {
        // The large indicator style is set on every call, before the native activity indicator is
        // started or stopped.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        if(block)
        {
            Handheld.StartActivityIndicator ();
        }
        else
        {
            Handheld.StopActivityIndicator ();
        }
        instantShield.SetActive(block);
        isBusy = block;
    }
    #endregion


    void SetNetworkWaitingUI(bool waiting)
    {
        #region camera_stuffs

        // When hiding, the camera is turned off only if the local loading UI is inactive.
        if(waiting)
        {
            myCamara.SetActive(true);
        }
        else
        {
            if(!local.activeInHierarchy)
            {
                myCamara.SetActive(false);
            }
        }

        #endregion

        net.SetActive(waiting);

        if(currentScene == Define.Scene.Ingame)
        {
            BoxCollider boxCollider = net.GetComponent<BoxCollider>();
            boxCollider.enabled = false;
        }
        else
        {
            BoxCollider boxCollider = net.GetComponent<BoxCollider>();
            boxCollider.enabled = true;
        }
        

        // Each call resets the timer and starts another Connect; any Connect still running shares
        // timeout and lastTime with it.
        if(null != MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST)
        {
            timeout = 0f;
            lastTime = Time.realtimeSinceStartup;
            StartCoroutine(Connect());
        }

        
    }

    /// <summary>
    /// On resume, restarting the timer keeps the paused time out of timeout.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if(paused)
        {
            return;
        }
        timeout = 0f;
        lastTime = Time.realtimeSinceStartup;
    }

    IEnumerator Connect()
    {
		// Ends once the network manager reports a connection; until then, each frame adds the real
		// time since the previous frame to timeout.
		while(!MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.isConnected)
        {
			yield return null;
            timeout += Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;

            // 인게임중에는 타임아웃을 체크하지 않아야 한다.
            if(currentScene == Define.Scene.Ingame)
            {
                // In Ingame with time running the check is skipped, but time keeps accumulating,
                // so once timeScale drops to 0 the whole total is compared at once.
                if(Time.timeScale > 0f)
                {
                    yield return null;
                    continue;
                }
            }
                

            // Example: with a connectionTimeout of 10, one box opens after about ten unconnected
            // seconds; Retry clears isPopup and timeout so counting starts over, and Quit calls
            // Utility.Quit.
            if(timeout > BinaryProperty.connectionTimeout && !isPopup)
            {
                isPopup = true;
                timeout = 0f;
                RALNEZO.Content.Instance.Localize dcmobile = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                RALNEZO.Content.Instance.Localize retry = RALNEZO.Content.Flyweight.Localize.POOL.Create("Retry");
                RALNEZO.Content.Instance.Localize quit = RALNEZO.Content.Flyweight.Localize.POOL.Create("Quit");
                RALNEZO.Content.Instance.Localize locale = RALNEZO.Content.Flyweight.Localize.POOL.Create("Cannot_connect_to_server");

                MessageBox.Open(dcmobile.ToString(), 
                                locale.ToString(), 
                                retry.ToString(), 
                                quit.ToString(), 
                                delegate() { 
                                    isPopup = false; 
                                    timeout = 0f; 
                                }, 
                                Utility.Quit,
                                MessageBox.Type.Message);
            }
		}
    }

    public void LoadAB()
    {
        // The scene is loaded by the name of the enum value.
        currentScene = Define.Scene.Patch;
        Application.LoadLevel(currentScene.ToString());
    }

    IEnumerator LoadIngame(RALNEZO.GameMode.IGameMode gamemode)
    {
        // currentScene is set before ReadyNewScene so that it picks the random tip and Show picks
        // the Ingame label.
        currentScene = Define.Scene.Ingame;

        GameRecord.Inst.Init(gamemode.StageInst);

        MonoSingletonUndyingPassive<IngameAttb>.INST.CurrentMode = gamemode;

        yield return StartCoroutine(ReadyNewScene());

        PlayerAbilityWrapper.SetCharacter(RALNEZO.Content.Instance.MyAccount.Inst.character);
        PlayerAbilityWrapper.SetVehicle(RALNEZO.Content.Instance.MyAccount.Inst.vehicle);

        // Example: a stored 4 is used as it is, while 3 fails IsPowerOfTwo and becomes 0.
        int antiLevel = BinaryProperty.GetInt("PE.IngameAA");
        if(!Mathf.IsPowerOfTwo(antiLevel))
        {
            antiLevel = 0;
        } 
        QualitySettings.antiAliasing = antiLevel;
        // Loaded additively, on top of the ABDestroyer scene that ReadyNewScene just loaded.
        Application.LoadLevelAdditive(currentScene.ToString());
    }

    public void LoadLobby()
    {
        currentScene = Define.Scene.Lobby;
        StartCoroutine(loadLobby());
    }

    IEnumerator loadLobby()
    {
        yield return StartCoroutine(ReadyNewScene());

        QualitySettings.antiAliasing = 0;
        Application.LoadLevelAdditive("Lobby");
    }

    public void LoadLogin()
    {
        currentScene = Define.Scene.Login;
        StartCoroutine(loadLogin());
    }

    IEnumerator loadLogin()
    {
        yield return StartCoroutine(ReadyNewScene());

        Application.LoadLevelAdditive("Login");
    }

    /// <summary>
    /// Passing false resets the UI at once; passing true keeps PerformLoad from resetting it when
    /// it finishes.
    /// </summary>
    public void OnLoading(bool isLoading)
    {
        isMovingStage = isLoading;
        if(!isMovingStage)
        {
            Init(true);
        }
    }

    IEnumerator ReadyNewScene()
    {
        if(isFirstLoad)
        {
            // 로딩 팁 안보여줌.
            loadingTipRoot.SetActive(false);
        }
        else
        {
            loadingTipRoot.SetActive(true);
            UISprite sprite = loadingScreen.GetComponent<UISprite>();
            if(null != sprite)
            {
                sprite.spriteName = string.Empty;
            }

            if(currentScene == Define.Scene.Ingame)
            {
                lBTip.text = RALNEZO.Content.Flyweight.LoadingTip.POOL.GetRandom();
            }
            else
            {
                // Outside Ingame the tip is chosen by GameRecord.Inst.questsuccess instead of at
                // random.
                lBTip.text = RALNEZO.Content.Flyweight.LoadingTip.POOL.Get(GameRecord.Inst.questsuccess);
            }
        }

        Show(true, false);

        #region camera_stuffs
        myCamara.SetActive(true);
        #endregion

        Dev.Log.Warning("load ABDestroyer");
        // The non-additive load replaces the open scenes; this object survives because of
        // DontDestroyOnLoad in Awake.
        Load("ABDestroyer");
        yield return null;

        Allocator.Validate();
        yield return null;

        if(null != AssetManager.INST)
        {
            // Waits frame by frame until AssetManager reports everything loaded; the wait is
            // skipped when there is no instance.
            while(!AssetManager.INST.IsAllLoaded)
            {
                yield return null;
            }
        }

        
        yield return null;
    }

    void Load(string scene)
    {
        Application.LoadLevel(scene);
    }


    void StartLoad(bool progressBar)
    {
        // tmp is always true, so the assert checks that isBusy is true, which OnEvent has just set
        // for DoStart.
        bool tmp = true; // 렌즈에서 계속 워닝 떠서 없앰.
        Evaluation.ASSERT(tmp == isBusy, "LoadingCon is BUSY!");

        StackViewer.Trace();

        Show(progressBar, false);

        foreach (KeyValuePair<Loading.Cat, Worker> kv in workers)
        {
            LoadingWorker worker = kv.Value.worker;
            // Ready sends a Starting event for workers that have nodes and marks empty workers
            // Finished.
            worker.Ready ();
        }

        StartCoroutine(PerformLoad());
    }

    void Show(bool progressBar, bool isStart)
    {
        local.SetActive(true);
        loadingScreen.SetActive(progressBar);
        if(null != MonoSingletonUndyingPassive<SoundManager>.INST)
        {
            // Sound is muted while the progress screen shows; otherwise it is set to the master
            // volume.
            AudioListener.volume = progressBar ? 0f : MonoSingletonUndyingPassive<SoundManager>.INST.masterVolume;
        }
        shield.SetActive(true);
        isBusy = true;

        light20.SetActive(false);
        light40.SetActive(false);
        light60.SetActive(false);
        light80.SetActive(false);
        light100.SetActive(false);

        // PerformLoad passes true to get the 0% start labels; false shows a status line for
        // waiting.
        if(isStart)
        {
            lblloading.text = "LOADING.....";
            lblProgress.text = "  0%";
        }
        else
        {
            lblProgress.text = string.Empty;
            if(isFirstLoad)
            {
                lblloading.text = "FENVEVIA Login....";
            }
            else if(MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.PvpMode && currentScene == Define.Scene.Ingame)
            {
                lblloading.text = "Matching...";
            }
            else
            {
                lblloading.text = "Waiting Network";
            }
        }   
    }

    void UpdateProgressUI()
    {
        if(0 == maxCount)
        {
            lblProgress.text = string.Empty;
        }
        else
        {
            // Example: curCount 7 of maxCount 10 gives 70 and the label 070%.
            int ratio = Mathf.RoundToInt(Mathf.Clamp((float)curCount / (float)maxCount, 0f, 1f) * 100);
            lblProgress.text = string.Format("{0:D3}%", ratio);
            // The else-if chain lights at most one light per call, the highest threshold not yet
            // lit: a jump to 100% lights light100 first, then 80, 60 and so on as later calls
            // arrive.
            if(100 <= ratio && !light100.activeInHierarchy)
            {
                light100.SetActive(true);
            }
            else if(80 <= ratio && !light80.activeInHierarchy)
            {
                light80.SetActive(true);
            }
            else if(60 <= ratio && !light60.activeInHierarchy)
            {
                light60.SetActive(true);
            }
            else if(40 <= ratio && !light40.activeInHierarchy)
            {
                light40.SetActive(true);
            }
            else if(20 <= ratio && !light20.activeInHierarchy)
            {
                light20.SetActive(true);
            }
        }
    }

    IEnumerator PerformLoad()
    {
        #region flip_camera
        myCamara.SetActive(true);
        #endregion

        // Keeps the current progress-bar choice but switches the labels to the 0% start form.
        Show(loadingScreen.activeSelf, true);

        // workers에 끝나는 타이밍이 다르다.
        // 일종의 page 로딩이라고 보고 가는 것이다...
        foreach (KeyValuePair<Loading.Cat, Worker> kv in workers)
        {
            LoadingWorker worker = kv.Value.worker;

            foreach(var result in worker.Load())
            {
                // 리턴값이 count일때는 처리 glow 해줌.
                // result가 정수라면 int
                // 정수가 아닌 값들을 리턴하게 해서 판단을 한다 -> 결국 로딩중 이라는 의미

                if(result is int)
                {
                    int count = Convert.ToInt32(result);
                    if(0 < count)
                    {
                        curCount = Mathf.Min(curCount + count, maxCount);
                        UpdateProgressUI();
                    }
                    else if(0 == count)
                    {
                        break;
                    }
                }
                // Objects the worker yields, such as its WaitForSeconds, are not passed to Unity;
                // each iteration waits exactly one frame.
                yield return 0;
            }
        }
        yield return new WaitForSeconds(0.1f);

        // Reaching the lobby ends first-load mode, so later screens show tips.
        if(Define.Scene.Lobby == currentScene)
        {
            isFirstLoad = false;
        }

        if(!isMovingStage)
        {
            Init(true);
        }
    }

    void Init(bool resetAB)
    {
        maxCount = 0;
        curCount = 0;
        // Also stops the coroutine that called Init, so PerformLoad ends here.
        StopAllCoroutines();
        // With maxCount 0 this blanks the percentage label.
        UpdateProgressUI();
        local.SetActive(false);

        #region camera_stuffs

        myCamara.SetActive(false);


        #endregion

        shield.SetActive(false);
        isBusy = false;
        if(null != MonoSingletonUndyingPassive<SoundManager>.INST)
        {
            AudioListener.volume = MonoSingletonUndyingPassive<SoundManager>.INST.masterVolume;
        }
    }
}
}
