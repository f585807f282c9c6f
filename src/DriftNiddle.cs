/*
 * Rotates this transform about z between a start and an end angle according to a progress ratio.
 */
using UnityEngine;

namespace RALNEZO
{
    public class DriftNiddle : MonoBehaviour
    {
        float start;
        float end;
        float ratio;
        float speed;

        public void Init(float _start, float _end)
        {            
            start   = _start;
            end     = _end;

            ratio 	= 0.0f;
			speed	= 0.0f;

            Set( 0.0f );
        }
		
		public float Set( float timeRatio, float distRatio )
		{
			// The ratio never falls, because it takes the largest of the value extrapolated from
			// the last speed and the two given ratios; from 0.4 at speed 0.5 with deltaTime 0.02,
			// inputs 0.3 and 0.45 give 0.45.
			float naturalIdx	= ratio + speed * Time.deltaTime;
			float newRatio 		= Mathf.Max( naturalIdx, Mathf.Max( timeRatio, distRatio ) );

			return Set( newRatio );
		}

        float Set( float newRatio )
        {
			speed	= ( newRatio - ratio ) / Time.deltaTime;
			ratio	= newRatio;
			
			float angle	= Mathf.Lerp( start, end, ratio );
			
			Vector3 angleVec3	= transform.eulerAngles;
			angleVec3.z			= angle;
			transform.eulerAngles = angleVec3;

			return ratio;
		}
    }
}
