/*
 * Shows an on-screen frame rate and offers a static stopwatch: Init stores the current real time
 * in milliseconds, and each Check returns the milliseconds since the previous Init or Check and
 * then restarts the count.
 */
using UnityEngine;

namespace RALNEZO
{
public class Performance : MonoBehaviour
{
    private GUIText gui;
    private MemoryUsage mem;
    private FrameRate frame;

    static float prevTick = 0;
    public static void Init()
    {
        prevTick = Time.realtimeSinceStartup*1000;
    }
    public static float Check()
    {
        float curTick = Time.realtimeSinceStartup*1000;
        float result = curTick - prevTick;

        prevTick = curTick;
        
        return result;
    }
    /// <summary>
    /// The 0.1, 0.99 position places a GUIText near the top-left in viewport units. Unless the
    /// ShowFPS property exists, this component and its display siblings remove themselves.
    /// </summary>
    void Start ()
    {
        Vector3 pos = this.transform.position;
        pos.x = 0.1f;
        pos.y = 0.99f;
        this.transform.position = pos;
        
        gui = this.GetComponent<GUIText>();
        mem = this.GetComponent<MemoryUsage>();
        frame = this.GetComponent<FrameRate>();

        if (null == gui && null == mem && null == frame) { Destroy(this); }
        else
        {
            if (false == BinaryProperty.Has("ShowFPS"))
            {
                if (null != gui) { Destroy(gui); }
                if (null != mem) { Destroy(mem); }
                if (null != frame) { Destroy(frame); }
                Destroy(this);
            }        
        }
    }
    void OnGUI()
    {
        if (null != frame)
        {
            gui.text = string.Format("{0}", frame.GetString());
        }
    }
}
}
