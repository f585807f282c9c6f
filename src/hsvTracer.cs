/*
 * Three mirror components keep a converter on their own GameObject in step with an assigned owner
 * converter by copying its colour settings. Each finds its own converter once in Start and does
 * nothing while the owner or its own converter is missing.
 */
using UnityEngine;

namespace RALNEZO
{
    public class hsvTracer : MonoBehaviour
    {
        public ColorConverter owner = null;
        ColorConverter mine;

        void Start()
        {
            // Looked up only once, so a converter added later is not picked up.
            mine = GetComponent<ColorConverter>();
        }
        void FixedUpdate()
        {
            if (null == owner || null == mine)
                return;
           
            // Copies at the fixed timestep, so changes on the owner show up here by the next
            // physics step.
            mine.source2 = owner.source2;
            mine.target2 = owner.target2;
            mine.range = owner.range;
            mine.bright = owner.bright;
            mine.saturation = owner.saturation;
        }
    }

    public class labTracer : MonoBehaviour
    {
        public ColorConverterLAB owner = null;
        ColorConverterLAB mine;

        void Start()
        {
            mine = GetComponent<ColorConverterLAB>();
        }
        void FixedUpdate()
        {
            if (null == owner || null == mine)
                return;
           
            mine.source = owner.source;
            mine.target = owner.target;
            mine.range = owner.range;
            mine.curve = owner.curve;
        }
    }

    public class rgbTracer : MonoBehaviour
    {
        public ColorConvertRGB owner = null;
        ColorConvertRGB mine;

        void Start()
        {
            mine = GetComponent<ColorConvertRGB>();
        }
        void FixedUpdate()
        {
            if (null == owner || null == mine)
                return;
           
            mine.source = owner.source;
            mine.target = owner.target;
            mine.range = owner.range;
        }
    }
}
