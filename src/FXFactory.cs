/*
 * Pools FX instances by effect type name and hands them out through the static CREATE and RELEASE
 * calls on a single scene instance. Start filters the prefabs under Particle/Common and registers
 * Load with Loading. Each Load call turns one prefab into an inactive template under FX/Prefab,
 * plus one ready copy placed straight into the cache. Create pops a cached copy or clones a
 * template, tracks it in insts and can attach FXAutoDestroy2; Release undoes that and parks the
 * object, inactive, under FX/Cache. Drift handlers and OnGamePause drive effects from game events.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
  public class FXFactory : MonoBehaviour, EventManager.IHandler
  {
    public static FXFactory Inst = null;
    /// <summary>
    /// Holds, per effect type, the inactive FX waiting for reuse; Create takes from the tail and
    /// Release appends to it.
    /// </summary>
    private Dictionary<string, LinkedList<FX>> caches = new Dictionary<string, LinkedList<FX>>();
    /// <summary>
    /// Holds each FX handed out and not yet released; OnGamePause walks this list.
    /// </summary>
    private LinkedList<FX> insts = new LinkedList<FX>();
    private Dictionary<string, GameObject> prefabs = null;
    private Transform cacheHolder = null;
    private Transform prefapHolder = null;
    /// <summary>
    /// Held between OnStartDrift and OnEndDrift so the skid sound, created without auto destroy,
    /// can be released when the drift ends.
    /// </summary>
    private FX driftSound = null;
    private List<GameObject> rawPrefabs;
    /// <summary>
    /// Only effects this factory paused are recorded, so resuming restarts those and leaves effects
    /// that were already idle alone.
    /// </summary>
    private List<FX> pausedInsts = new List<FX>();

    #region Public API
    /// <summary>
    /// 파티클 또는 사운드 효과를 생성합니다.
    /// </summary>
    /// <param name="fxType">스태틱 인스턴스</param>
    /// <param name="autoPlay">생성과 동시에 플레이 할 것인지</param>
    /// <param name="autoDestroy">플레이가 끝났을 때 메모리에서 해제할 것인지</param>
    /// <returns>This method may occur null when static inst is null.</returns>
    public static FX CREATE(Define.FxType fxType, bool autoPlay = true, bool autoDestroy = true)
    {
      // Returns null when no factory exists, so callers must check the result.
      if (null == Inst)
      {
        return null;
      }

      return Inst.Create(fxType, autoPlay, autoDestroy);
    }

    /// <summary>
    /// 생성한 파티클이나 사운드 효과를 메모리에서 해제합니다. 캐쉬 시스템에 등록되므로 Destroy 함수나 Release 함수를 호출할 필요가 없습니다.
    /// </summary>
    /// <param name="fx">FX 또는 FX의 파생 클래스의 인스턴스를 반환합니다.</param>
    public static void RELEASE(ref FX fx)
    {
      if (null == Inst)
        return;

      if (null == fx)
        return;

      Inst.Release(fx);
      // Clearing the caller's reference keeps it from using an object that now sits in the cache
      // and may be handed out again.
      fx = null;
    }
    #endregion

    #region Unity Realted
    void Awake()
    {
      // Only one factory may exist at a time; OnDestroy resets Inst so a later factory can
      // register.
      Evaluation.ASSERT(null == Inst);
      Inst = this;
    }

    void Start()
    {
      // Requires a child named FX holding children named Prefab and Cache.
      Transform root = this.transform.FindChild("FX");
      this.prefapHolder = root.FindChild("Prefab");
      this.cacheHolder = root.FindChild("Cache");

      PrepareLoad();

      Loading inst = Loading.Instance();
      inst.cat = (LoadingCon.currentScene == Define.Scene.Ingame ? Loading.Cat.Ingame : Loading.Cat.NonIngame);
      inst.step = Loading.Step.Regist;
      // The prefab count and Load are handed to Loading together, and each Load call consumes one
      // prefab.
      inst.count = this.rawPrefabs.Count;
      inst.loader = Load;
      inst.Execute();
    }

    void OnDestroy()
    {
      this.driftSound = null;

      if (null != this.caches)
      {
        foreach (var value in this.caches)
        {
          value.Value.Clear();
        }
        this.caches.Clear();
        this.caches = null;
      }

      if (null != this.prefabs)
      {
        this.prefabs.Clear();
        this.prefabs = null;
      }

      if (null != this.insts)
      {
        this.insts.Clear();
        this.insts = null;
      }

      this.cacheHolder = null;
      this.prefapHolder = null;
      Inst = null;
    }
    #endregion

    #region Event Handler
    public void OnEvent(IEvent iEvent)
    {
    }

    /// <summary>
    /// Drift event handler
    /// </summary>
    public void OnStartDrift()
    {
      this.driftSound = Create(Define.FxType.PlayerSkidSound, true, false);
    }

    /// <summary>
    /// Drift event handler
    /// </summary>
    public void OnEndDrift()
    {
      // Requires a preceding OnStartDrift, because Release dereferences the FX it receives.
      Release(this.driftSound);
    }

    /// <summary>
    /// On pause, only playing effects not yet recorded are paused and remembered. On resume,
    /// recorded effects still tracked in insts are played again, and released ones are skipped.
    /// Because FX.Play clears particles, resumed effects start over.
    /// </summary>
    private void OnGamePause(bool pause)
    {
      if (pause)
      {
        foreach (var value in this.insts)
        {
          if (value.IsPlaying() && !this.pausedInsts.Contains(value))
          {
            value.Pause();
            this.pausedInsts.Add(value);
          }
        }
        return;
      }

      foreach (var value in this.pausedInsts)
      {
        if (this.insts.Contains(value))
          value.Play();
      }
      this.pausedInsts.Clear();
    }

    /// <summary>
    /// Drift event handler
    /// </summary>
    public void OnDangerousDrive()
    {
      Create(Define.FxType.WindFlow, true, true);
    }

    /// <summary>
    /// Drift event handler
    /// </summary>
    public void OnPerfectDrift()
    {
      Create(Define.FxType.DriftPerfect, true, true);
    }

    /// <summary>
    /// Drift event handler
    /// </summary>
    public void OnCombo()
    {
      Create(Define.FxType.Combo, true, true);
    }
    #endregion

    private void LoadPrefabs()
    {
      this.prefabs = new Dictionary<string, GameObject>();

      AssetRequest.Create().AsyncLoadAsset("Particle", "Particle/Common/", OnLoadEachPrefab);
    }

    private void OnLoadEachPrefab(ref AssetRequest request)
    {
      GameObject go = request.Asset as GameObject;
      if (null == go)
      {
        return;
      }

      FX fx = go.GetComponent<FX>();
      if (null == fx)
      {
        return;
      }

      if (string.Empty == fx.effectType)
      {
        return;
      }

      if (Define.FxType.None.ToString() == fx.effectType)
      {
        return;
      }

      GameObject instance = Instantiate(go) as GameObject;
      instance.name = go.name;
      instance.transform.parent = this.prefapHolder;
      instance.SetActive(false);
      instance.GetComponent<FX>().Stop();

      prefabs.Add(fx.effectType, instance);

      // cache 1
      GameObject go2 = Instantiate(go) as GameObject;
      fx = go2.GetComponent<FX>();
      fx.Stop();
      Release(fx);
    }

    #region Loading
    void PrepareLoad()
    {
      GameObject[] raw = MonoSingletonUndying<Loader>.Inst.ResourceAll<GameObject>("Particle", "Particle/Common/");
      Evaluation.ASSERT(0 != raw.Length);

      this.rawPrefabs = new List<GameObject>(32);
      for (int i = 0; i < raw.Length; ++i)
      {
        var go = raw[i];
        if (null == go)
        {
          continue;
        }

        FX fx = go.GetComponent<FX>();
        if (null == fx)
        {
          Dev.Log.Warning("This gameobject has no FX Script : " + go.name);
          continue;
        }
          
        // An exclusiveScene other than None keeps a prefab only in that scene; for example, an
        // Ingame-only effect is skipped while another scene loads.
        if (Define.Scene.None != fx.exclusiveScene && fx.exclusiveScene != LoadingCon.currentScene)
        {
          continue;
        }

        this.rawPrefabs.Add(go);
      }
      raw = null;
      
      // PrepareLoad must run once before Load, and the assertion catches a second run over an
      // existing dictionary.
      Evaluation.ASSERT(null == prefabs);
      this.prefabs = new Dictionary<string, GameObject>();
    }

    /// <summary>
    /// Processes one prefab per call: it returns 0 and drops the list once the list is empty, and
    /// otherwise returns 1, even when the prefab is skipped for a missing or None effectType.
    /// </summary>
    private int Load()
    {
      if (0 == this.rawPrefabs.Count)
      {
        this.rawPrefabs = null;
        return 0;
      }
      GameObject go = this.rawPrefabs[0];
      this.rawPrefabs.RemoveAt(0);

      FX fx = go.GetComponent<FX>();
      if (null == fx)
      {
        return 1;
      }

      if (string.Empty == fx.effectType)
      {
        return 1;
      }

      if (Define.FxType.None.ToString() == fx.effectType)
      {
        return 1;
      }

      GameObject instance = Instantiate(go) as GameObject;
      instance.name = go.name;
      instance.transform.parent = this.prefapHolder;
      instance.SetActive(false);
      instance.GetComponent<FX>().Stop();

      // Dictionary.Add throws if two prefabs share an effectType, so each type name must be unique
      // across the loaded set.
      prefabs.Add(fx.effectType, instance);

      // cache 1
      GameObject go2 = Instantiate(go) as GameObject;
      // The second copy goes straight into the cache through Release, so the first Create of each
      // type reuses it instead of instantiating.
      fx = go2.GetComponent<FX>();
      fx.Stop();
      Release(fx);

      return 1;
    }
    #endregion

    FX Create(Define.FxType fxType, bool autoPlay, bool autoDestroy)
    {
      // Logs an error and returns null until at least one prefab has been loaded.
      if (null == this.prefabs || 0 == this.prefabs.Count)
      {
        Dev.Log.Error("[DC] fx list Empty!");
        return null;
      }

      FX fx = null;
      LinkedList<FX> list = null;
      if (this.caches.TryGetValue(fxType.ToString(), out list))
      {
        // Reuse is last-in, first-out: the most recently released copy comes back first. A cached
        // copy stays inactive unless autoPlay activates it through Play.
        if (null != list.Last)
        {
          fx = list.Last.Value;
          list.RemoveLast();

          if (autoPlay)
          {
            fx.Play();
          }
            
          if (autoDestroy)
          {
            fx.gameObject.AddComponent<FXAutoDestroy2>();
          }

          this.insts.AddLast(fx);
          
          return fx;
        }
      }
      else
      {
        // An empty cache entry is made for a type seen for the first time; an unknown type still
        // returns null below and leaves that entry empty.
        list = new LinkedList<FX>();
        this.caches.Add(fxType.ToString(), list);
      }

      GameObject prefab = null;
      if (!this.prefabs.TryGetValue(fxType.ToString(), out prefab))
      {
        return null;
      }

      // Templates are inactive, so the clone starts inactive too; Play activates it, while Stop
      // only marks it stopped.
      GameObject go = GameObject.Instantiate(prefab) as GameObject;
      fx = go.GetComponent<FX>();
      if (autoPlay)
      {
        fx.Play();
      }
      else
      {
        fx.Stop();
      }

      if (autoDestroy)
      {
        fx.gameObject.AddComponent<FXAutoDestroy2>();
      }

      this.insts.AddLast(fx);

      return fx;
    }

    void Release(FX fx)
    {
      // Matching is by instance id, and the break is required because removing from a LinkedList
      // inside foreach would make the next iteration throw.
      foreach (var value in this.insts)
      {
        if (value.GetInstanceID() == fx.GetInstanceID())
        {
          this.insts.Remove(value);
          break;
        }
      }

      // Removing FXAutoDestroy2 keeps a cached copy from being released again by its own poll.
      var autoDestroy = fx.gameObject.GetComponent<FXAutoDestroy2>();
      if (null != autoDestroy)
      {
        GameObject.Destroy(autoDestroy);
      }

      fx.gameObject.SetActive(false);
      fx.transform.parent = this.cacheHolder;

      LinkedList<FX> list = null;
      if (!this.caches.TryGetValue(fx.effectType.ToString(), out list))
      {
        list = new LinkedList<FX>();
        this.caches.Add(fx.effectType.ToString(), list);
      }

      // The append does not check for repeats, so each FX must be released only once per Create.
      list.AddLast(fx);
    }
  }
}
