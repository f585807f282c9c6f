/*
 * Holds one weather preset as a set of sibling Weather* components and loads their settings from a
 * JSON table named after this object. Awake looks up the components and, when the table loads,
 * FromJson overwrites each component's stock; otherwise the stocks keep their inspector values.
 * ToJson and FromJson share a fixed array order: sky, ambient, light, headlight, fog, snow, rain,
 * track. Landmarks stay out of the JSON. WeatherControl reads the stocks when it applies the
 * weather.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public class Weather : MonoBehaviour
    {
        [System.NonSerialized]
        public int index;

        [System.NonSerialized]
        public WeatherSky skyInfo;
        [System.NonSerialized]
        public WeatherAmbient ambientInfo;
        [System.NonSerialized]
        public WeatherLight lightInfo;
        [System.NonSerialized]
        public WeatherHeadLight headlightInfo;
        [System.NonSerialized]
        public WeatherFog fogInfo;
        [System.NonSerialized]
        public WeatherSnow snowInfo;
        [System.NonSerialized]
        public WeatherRain rainInfo;
        [System.NonSerialized]
        public WeatherTrack trackInfo;
        [System.NonSerialized, JsonIgnore]
		public WeatherLandmark landmarkInfo;

        void Awake()
        {
            skyInfo = gameObject.GetComponent<WeatherSky>();
            landmarkInfo = gameObject.GetComponent<WeatherLandmark>();
            ambientInfo = gameObject.GetComponent<WeatherAmbient>();
            lightInfo = gameObject.GetComponent<WeatherLight>();
            headlightInfo = gameObject.GetComponent<WeatherHeadLight>();
            fogInfo = gameObject.GetComponent<WeatherFog>();
            snowInfo = gameObject.GetComponent<WeatherSnow>();
            rainInfo = gameObject.GetComponent<WeatherRain>();
            trackInfo = gameObject.GetComponent<WeatherTrack>();

            // For example, an object named Rain reads Table/Local/Weather_Rain.txt.
            string json = "Table/Local/Weather_" + gameObject.name + ".txt";

            TextAsset textJson = MonoSingletonUndying<Loader>.Inst.Resource<TextAsset>("Table", json);
            if (null != textJson)
            {
                string tableMetal = textJson.text;
                FromJson(tableMetal);
            }
        }

        void Start()
        {
        }

        public string ToJson()
        {
            // The order here must match the indices FromJson reads, and every listed component
            // must exist on this object.
            object[] obj = new object[]
            {
				skyInfo.stock,

                ambientInfo.stock,
                lightInfo.stock,
                headlightInfo.stock,
                fogInfo.stock,
                snowInfo.stock,
                rainInfo.stock,
                trackInfo.stock,
            };

            string res = JsonWrapper.Serialize(obj, true);

            return res;
        }

        public void FromJson(string json)
        {
            object[] obj = JsonWrapper.Deserialize<object[]>(json);

            // Entries 0 to 6 are read unconditionally, so the array needs at least seven elements.
            skyInfo.stock = JsonWrapper.Deserialize<WeatherSky.Stock>(obj[0]);

            ambientInfo.stock = JsonWrapper.Deserialize<WeatherAmbient.Stock>(obj[1]);
            lightInfo.stock = JsonWrapper.Deserialize<WeatherLight.Stock>(obj[2]);
            headlightInfo.stock = JsonWrapper.Deserialize<WeatherHeadLight.Stock>(obj[3]);
            fogInfo.stock = JsonWrapper.Deserialize<WeatherFog.Stock>(obj[4]);
            snowInfo.stock = JsonWrapper.Deserialize<WeatherSnow.Stock>(obj[5]);
            rainInfo.stock = JsonWrapper.Deserialize<WeatherRain.Stock>(obj[6]);

            // A seven-entry array leaves the track stock as set in the inspector.
            if (7 < obj.Length)
            {
                trackInfo.stock = JsonWrapper.Deserialize<WeatherTrack.Stock>(obj[7]);
            }
        }
    }
}
