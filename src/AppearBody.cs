using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Marks a vehicle body that has just been put on its owner: on its first frame it announces
    /// AppearVehicles with the owner, so that what waits for the body (DurabilityController's
    /// repairman) can go on.
    /// </summary>
    public class AppearBody : MonoBehaviour
    {
        public GameObject owner;
        public Transform root;
        public string vehicleID;
        public bool inLobby;

        public static AppearBody Add(GameObject body, GameObject owner, Transform parent, string vehicleID, bool inLobby)
        {
            AppearBody appear = body.AddComponent<AppearBody>();
            appear.root = parent;
            appear.owner = owner;
            appear.vehicleID = vehicleID;
            appear.inLobby = inLobby;
            return appear;
        }

        private void Start()
        {
            AppearVehicles appear = AppearVehicles.Instance();
            appear.gameObjRef = new System.WeakReference(owner);
            appear.Execute();
        }
    }
}
