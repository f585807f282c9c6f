/*
 * Static debugging helpers over Unity's Debug API. Log adds tags or a frame-and-time prefix to
 * messages. Draw emits scene-view lines and spawns marker objects. Most methods return at once
 * when BinaryProperty.debugVars contains the key "DisableDevLog": only its presence is checked,
 * not its value.
 */
using System;
using UnityEngine;

namespace RALNEZO
{
    public class Dev
    {
        public static void Break()
        {
            Debug.Break();
        }


        //--------------------------------------------
        public class Log
        {
            /// <summary>
            /// A static switch shared by every caller; Net logs only while it is true.
            /// </summary>
            public static bool showNetLog = true;

            public static void Clear()
            {
                Debug.ClearDeveloperConsole();
            }

            /// <summary>
            /// Writes "[COMMAND] command args msg" as one line.
            /// </summary>
            public static void Console(string command, string args, object msg)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.Log("[COMMAND] " + command + " " + args + " " + msg);
            }

            public static void Net(object msg)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                if (!showNetLog)
                {
                    return;
                }
                Debug.Log("[NET] " + msg);
            }

            public static void Facebook(object msg)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.Log("[FACEBOOK] " + msg);
            }

            public static void FacebookWarning(object msg)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.LogWarning("[FACEBOOK] " + msg);
            }

            /// <summary>
            /// Unlike FacebookWarning, this has no DisableDevLog check, so Facebook errors always
            /// reach the console.
            /// </summary>
            public static void FacebookError(object msg)
            {
                Debug.LogError("[FACEBOOK] " + msg);
            }

            public static void NetWarning(object msg)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.LogWarning("[NET] " + msg);
            }

            /// <summary>
            /// Net errors are suppressed along with all other output under DisableDevLog, but
            /// showNetLog does not affect them.
            /// </summary>
            public static void NetError(object msg)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.LogError("[NET] " + msg);
            }

            public static void Normal(object msg)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.Log(TimeFormat() + msg);
            }

            /// <summary>
            /// The context object is passed to Debug.Log, so clicking the entry in the console
            /// highlights that object.
            /// </summary>
            public static void Normal(object msg, UnityEngine.Object context)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.Log(TimeFormat() + msg, context);
            }

            public static void Warning(object msg)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.LogWarning(TimeFormat() + msg);
            }

            public static void Warning(object msg, UnityEngine.Object context)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.LogWarning(TimeFormat() + msg, context);
            }

            /// <summary>
            /// Error and Exception have no DisableDevLog check and log in every case.
            /// </summary>
            public static void Error(object msg)
            {
                Debug.LogError(TimeFormat() + msg);
            }

            public static void Error(object msg, UnityEngine.Object context)
            {
                Debug.LogError(TimeFormat() + msg, context);
            }

            public static void Exception(Exception exception)
            {
                Debug.LogException(exception);
            }

            public static void Exception(Exception exception, UnityEngine.Object context)
            {
                Debug.LogException(exception, context);
            }

            /// <summary>
            /// Returns the frame count, then minute:second:millisecond of local time, unpadded;
            /// frame 120 at 5 minutes 3 seconds 42 ms gives "[120][5:3:42]  ".
            /// </summary>
            public static string TimeFormat()
            {
                DateTime time = DateTime.Now;
                return string.Format("[{0}][{1}:{2}:{3}]  ", Time.frameCount, time.Minute, time.Second, time.Millisecond);
            }
        }

        //--------------------------------------------
        public class Draw
        {
            /// <summary>
            /// Drawn with depthTest false, so the line stays visible through geometry.
            /// </summary>
            public static void Line(Vector3 start, Vector3 end, Color color, float duration)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.DrawLine(start, end, color, duration, false);
            }

            public static void LineDelta(Vector3 start, Vector3 delta, Color color, float duration)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.DrawLine(start, start + delta, color, duration, false);
            }

            public static void Ray(Vector3 start, Vector3 dir, Color color, float duration)
            {
                if (BinaryProperty.debugVars.ContainsKey("DisableDevLog"))
                {
                    return;
                }
                Debug.DrawRay(start, dir, color, duration, false);
            }

            /// <summary>
            /// Turns a point at radius on +Z about the world Y axis, 7.2 degrees per step; 50 steps
            /// close the circle in the XZ plane. Each segment goes through Line, so the flag check
            /// applies there.
            /// </summary>
            public static void Circle(Vector3 position, float radius, Color color, float duration)
            {
                Vector3 cur = new Vector3(0.0f, 0.0f, radius);
                Quaternion qu = Quaternion.AngleAxis(7.2f, Vector3.up);
                for (int i = 0; i < 50; i++)
                {
                    Vector3 next = qu * cur;
                    Line(position + cur, position + next, color, duration);
                    cur = next;
                }
            }
         

            /// <summary>
            /// Loads the "Marker" prefab from Resources, clones it and sets its lifetime if it has
            /// a SelfDestroy component. The prefab's own scale is multiplied by scale, and the
            /// clone is named "marker-" plus name.
            /// </summary>
            public static GameObject Mark(Vector3 position, float scale, string name, float duration)
            {
                GameObject prefab = Resources.Load("Marker") as GameObject;
                GameObject ret = UnityEngine.Object.Instantiate(prefab) as GameObject;
                SelfDestroy selfDestroy = ret.GetComponent<SelfDestroy>();
                if (null != selfDestroy)
                {
                    selfDestroy.lifeTime = duration;
                }

                ret.transform.position = position;
                Vector3 s = ret.transform.localScale;
                s *= scale;
                ret.transform.localScale = s;
                ret.name = string.Format("marker-{0}", name);
                return ret;
            }

            public static GameObject Mark(Vector3 position, float scale, string name)
            {
                // float.MaxValue as duration keeps the marker for as long as the session runs.
                return Mark(position, scale, name, float.MaxValue);
            }
        }
    }
}

// Files that write `using Dev;` reach the log helpers by their short name.
namespace Dev
{
    /// <summary>
    /// Only static members are inherited, so Dev.Log.Normal here runs the RALNEZO implementation.
    /// </summary>
    public class Log : RALNEZO.Dev.Log
    {
    }
}
