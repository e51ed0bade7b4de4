// Stand-in for UniStorm's mobile weather system (UniStorm): the weather renderer is not rebuilt; this
// keeps the fields that WeatherChanger and QualitySetting set, and InstantWeather makes the
// forecaster's weather the current one at once.
using UnityEngine;

namespace UniStorm
{
    public class UniStormMobileWeatherSystem_C : MonoBehaviour
    {
        public int weatherForecaster;
        public int temperature;
        public int monthCounter;
        public bool shadowsDuringDay;
        public bool shadowsDuringNight;
        public bool shadowsLightning;
        public int currentWeather;

        public void InstantWeather()
        {
            currentWeather = weatherForecaster;
        }
    }
}
