/*
 * Routes startup to Login or Lobby. It clears all local player data and goes to Login when no user
 * ID is stored, when the UCBEnable property forces it, or when the stored databaseVersion differs
 * from the expected one.
 */
using UnityEngine;

using DCDev;

namespace RALNEZO
{
public class RegisterController : MonoBehaviour
{
    public bool initialize = true;

    void Start()
    {
        string databaseVersion
            = PlayerPrefs.GetString("databaseVersion");
        string userid
            = PlayerPrefs.GetString("userid");
        string nextSceneName = string.Empty;

        if (BinaryProperty.GetBool("UCBEnable"))
        {
            userid = string.Empty;
        }

        if (string.Empty == userid
            || databaseVersion != "20140828")
        {
            Dev.Log.Warning("Deleting.. local player data");
            PlayerPrefs.DeleteAll();
            nextSceneName = "Login";
        }
        else
        {
            nextSceneName = "Lobby";
        }

        // The network proxy and loading controller are created first, because either scene load
        // goes through LoadingCon.Inst.
        MonoSingletonUndyingPassive<Network.Proxy>.CREATE();
        LoadingCon.CREATE();

        if ("Login" == nextSceneName)
        {
            LoadingCon.Inst.LoadLogin();
        }
        else
        {
            LoadingCon.Inst.LoadLobby();
        }
    }
}
}
