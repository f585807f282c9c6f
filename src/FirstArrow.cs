/*
 * Shows a first-time arrow until its trigger object is clicked and stores a PlayerPrefs flag. Once
 * the flag is 1, later loads destroy the arrow in Awake before any click handler is wired.
 */
using UnityEngine;

namespace RALNEZO
{
  public class FirstArrow : MonoBehaviour
  {
    public GameObject trigger;

    void Awake()
    {
      if (PlayerPrefs.GetInt("FirstArrow", 0) == 1)
      {
        PlayerPrefs.SetInt("FirstArrow", 1);
        this.gameObject.SetActive(false);
        Destroy(gameObject);
        return;
      }

      UIEventListener.Get(trigger).onClick = new UIEventListener.VoidDelegate(OnStartClick);
    }

    void OnStartClick(GameObject go)
    {
      PlayerPrefs.SetInt("FirstArrow", 1);
      this.gameObject.SetActive(false);
      Destroy(gameObject);
    }
  }
}
