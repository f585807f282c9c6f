/*
 * Sets hue-shift shader parameters on the UITexture's material when the component wakes. The shift
 * is the chosen colour's hue minus the hue RGBtoHSV reports for Color.green, and the window spans
 * 61 degrees on each side of that green hue.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO{
	public class DailyLoginBonusVehicle:MonoBehaviour{
		UITexture vehicleTex;
		void Awake(){
			vehicleTex = GetComponent<UITexture>();
			Color randomColor = Color.white;

			Material mat = MaterialHelper.Create(vehicleTex.material);
				MaterialHelper.Set(vehicleTex,mat);

			Color randomHSVColor = randomColor.RGBtoHSV();
			int hueRange = 61;
			int hueMax = 360;

			int vehicleHueValue = Mathf.FloorToInt(Color.green.RGBtoHSV().r * hueMax);
			int hsvHueValue = Mathf.FloorToInt(randomHSVColor.r * hueMax);
			int targetHueValue = hsvHueValue - vehicleHueValue;
			
			int hueBegin = vehicleHueValue - hueRange;
			int hueEnd = vehicleHueValue + hueRange;
			
			// Each value is wrapped once into 0..360, and a value of exactly 360 is kept. For
			// example, a base hue of 30 gives a begin of -31, which is stored as 329.
			if(targetHueValue < 0)
				targetHueValue += hueMax;
			else if(targetHueValue > hueMax)
				targetHueValue -= hueMax;
			
			if(hueBegin < 0)
				hueBegin += hueMax;
			else if(hueBegin > hueMax)
				hueBegin -= hueMax;
			
			if(hueEnd < 0)
				hueEnd += hueMax;
			else if(hueEnd > hueMax)
				hueEnd -= hueMax;
			
			Material mTemp = vehicleTex.material;
			mTemp.SetTexture("_MainTex",vehicleTex.mainTexture);
			mTemp.SetFloat("_Shift",targetHueValue);
			mTemp.SetFloat("_Begin",(float)hueBegin / hueMax);
			mTemp.SetFloat("_End",(float)hueEnd / hueMax);
			mTemp.SetFloat("_Sat",randomHSVColor.g);
			mTemp.SetFloat("_Bright",randomHSVColor.b);
		}
	}
}
