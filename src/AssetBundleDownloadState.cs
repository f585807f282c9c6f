namespace RALNEZO
{

/// <summary>
/// The asset bundle download's state: the downloader tells its progress (Downloading, NeedDownload), and the progress screen answers Start when the player agrees to download.
/// </summary>
public class AssetBundleDownloadState : IEvent
{
    /// <summary>
    /// What happens; totalCount bundles in all, curCount the zero-based index of the current one,
    /// curProgress its 0..1 progress and curBytes the bytes it has so far.
    /// </summary>
    public BundleDownloader.State action;
    public int totalCount;
    public int curCount;
    public float curProgress;
    public int curBytes;

    public AssetBundleDownloadState() : base()
    {
    }

    public override void Init()
    {
        action = BundleDownloader.State.None;
        totalCount = curCount = curBytes = 0;
        curProgress = 0.0f;
    }

    public override void Dispose()
    {
        action = BundleDownloader.State.None;
        totalCount = curCount = curBytes = 0;
        curProgress = 0.0f;
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<AssetBundleDownloadState>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static AssetBundleDownloadState Instance()
    {
        var inst = Singleton<SimplePool<AssetBundleDownloadState>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(AssetBundleDownloadState), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(AssetBundleDownloadState), handler);
    }
}
}
