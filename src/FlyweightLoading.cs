/*
 * Creates the loading controller and table loaders for the decal, vehicle, upgrade and option
 * pools, then fires a Loading event that starts the Common loading sequence with a progress bar.
 */
using RALNEZO.Content.Flyweight;
using UnityEngine;

namespace RALNEZO
{
    public class FlyweightLoading : MonoBehaviour
    {
        void Awake()
        {
            LoadingCon.CREATE();

            TableLoaderSingle<DecalIDHelperPool>.CREATE();
            TableLoaderSingle<DecalCarIDHelperPool>.CREATE();
            TableLoaderSingle<DecalInfoPool>.CREATE();
            TableLoaderSingle<VehicleUpgradePool>.CREATE();
            TableLoaderSingle<OptionPool>.CREATE();
            TableLoaderSingle<VehiclePool>.CREATE();

            // No loader or completion callback is attached; the event only announces DoStart.
            Loading loadingEvent = Loading.Instance();
            loadingEvent.cat = Loading.Cat.Common;

            loadingEvent.step = Loading.Step.DoStart;
            loadingEvent.count = 0;
            loadingEvent.loader = null;
            loadingEvent.onComplete = null;
            loadingEvent.progressBar = true;
            loadingEvent.Execute();
        }
    }
}
