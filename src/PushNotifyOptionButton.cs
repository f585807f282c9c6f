/*
 * A checkbox button for the push option stored in PlayerPrefs under PushNotify, where a missing
 * value means Notify.
 */
using UnityEngine;

namespace RALNEZO
{
public enum PushNotifyOption
{
    None,   //off
    Notify,    //on
}

public class PushNotifyOptionButton : MonoBehaviour
{
    public GameObject checkBox = null;

    void Awake()
    {
        Evaluation.ASSERT(checkBox);
        checkBox.SetActive(
            ((int)PushNotifyOption.Notify ==
            PlayerPrefs.GetInt("PushNotify", (int)PushNotifyOption.Notify)));
    }
	/// <summary>
	/// Flips the stored option, the checkbox and the manager's on/off state together, each to the
	/// opposite of the currently stored value.
	/// </summary>
	void OnClick()
    {
        //on off..
        bool current =
            (int)PushNotifyOption.Notify ==
            PlayerPrefs.GetInt("PushNotify", (int)PushNotifyOption.Notify);

        checkBox.SetActive(current ? false : true);
        PlayerPrefs.SetInt("PushNotify",
            current ? (int)PushNotifyOption.None : (int)PushNotifyOption.Notify);

        MonoSingletonUndyingPassive<PushNotifyManager>.INST.SetNotifyOnOff(
            current ? false : true);
    }
}
}
