/*
 * Debug component that logs a warning each time Unity invokes one of its lifecycle or rendering
 * callbacks on its GameObject.
 */
using UnityEngine;

public class DecalTexTracer : MonoBehaviour
{
    private void Awake()
    {
        Trace("Awake");

    }
    void OnEnable()
    {
        Trace("OnEnable");
    }
    void OnDisable()
    {
        Trace("OnDisable");
    }

    void OnDestroy()
    {
        Trace("OnDestroy");
    }

    void Start()
    {
        Trace("Start");
    }

    /// <summary>
    /// Each log line names the object, the callback and, when a UITexture is on the same object,
    /// the name of its main texture; otherwise the texture field is empty.
    /// </summary>
    void Trace(string key)
    {
        UITexture texture = gameObject.GetComponent<UITexture>();
        string mat = string.Empty;
		if(null != texture)
		{
			mat = texture.mainTexture.name;
		}

        RALNEZO.Dev.Log.Warning(string.Format(" name : {0}  fun : {1}   texture : {2}", gameObject.name, key, mat));
    }

    void OnPreRender()
    {
        Trace("OnPreRender");
    }

    void OnWillRenderObject()
    {
        Trace("OnWillRenderObject");
    }

    void OnRenderObject()
    {
        Trace("OnRenderObject");
    }

    void OnPostRender()
    {
        Trace("OnPostRender");
    }
}
