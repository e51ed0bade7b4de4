/*
 * Switches UniStorm weather on request, or when an object named "Kimba" enters or leaves this
 * trigger. Start finds the weather system on the GameObject named "UniStormSystemEditor". The
 * public changeWeather(weatherType) sets the system's weatherForecaster code, and for some types
 * its temperature or monthCounter, then calls InstantWeather. On entry, this object's own name
 * picks what happens: a snowstorm, one of three rain kinds, or one of nine weathers at random. On
 * exit, sunny, light rain or mostly cloudy is picked at random. currentWeather holds the name of
 * the last weather chosen.
 */
using UnityEngine;
using UniStorm;
using System;

public class WeatherChanger : MonoBehaviour
{
    /// <summary>
    /// changeWeather uses this reference directly, so Start must have found the system before any
    /// weather change runs.
    /// </summary>
    private UniStormMobileWeatherSystem_C uniStormSystem;
    private GameObject uniStormObject;
    public bool use12hourclock = false;
    string currentWeather = string.Empty;

    /// <summary>
    /// Each value is turned into a UniStorm forecaster number in changeWeather. The order of the
    /// enum itself is not passed on.
    /// </summary>
    public enum weatherType
    {
        Foggy,
        LightRain,
        LightSnow,
        ThunderStorm,
        SnowStorm,
        PartlyCloudy,
        MostlyClearWithDust,
        Sunny,
        LightningBugs,
        MostlyCloudy,
        HeavyRainNoThunder,
        FallingLeaves
    }

    void Start()
    {
        
        // If the lookup fails, the error is logged but uniStormObject stays null, and the
        // GetComponent call below throws.
        if (GameObject.Find("UniStormSystemEditor"))
        {
            uniStormObject = GameObject.Find("UniStormSystemEditor");
        }
        else
        {
            Debug.LogError("Null");
        }
        if (uniStormObject.GetComponent<UniStormMobileWeatherSystem_C>())
        {
            uniStormSystem = uniStormObject.GetComponent<UniStormMobileWeatherSystem_C>();
        }
        else
        {
            Debug.LogError("weather null");
        }
    }
    

    #region Console Commands
    ///<summary>Ex. changeWeather(WeatherChanger.weatherType.Foggy);
    /// * Weather types:
    ///* Foggy
    ///* LightRain
    ///* LightSnow
    ///* ThunderStorm
    ///* SnowStorm
    ///* PartlyCloudy
    ///* MostlyClearWithDust
    ///* Sunny
    ///* LightningBugs
    ///* MostlyCloudy
    ///* HeavyRainNoThunder
    ///* FallingLeaves
    ///</summary>
	public void changeWeather(weatherType weatherName)
    {
        // Rain and snow share forecaster codes, 2 for light and 3 for a storm. They differ only by
        // the temperature set with them: 55 for rain, 20 for snow. Types that leave temperature
        // alone keep the system's current value.
        switch (weatherName)
        {
            case weatherType.Foggy:
                uniStormSystem.weatherForecaster = 1;
                currentWeather = "Foggy";
                break;

            case weatherType.LightRain:
                uniStormSystem.temperature = 55;
                uniStormSystem.weatherForecaster = 2;
                currentWeather = "LightRain";
                break;

            case weatherType.LightSnow:
                uniStormSystem.temperature = 20;
                uniStormSystem.weatherForecaster = 2;
                currentWeather = "LightSnow";
                break;

            case weatherType.ThunderStorm:
                uniStormSystem.temperature = 55;
                uniStormSystem.weatherForecaster = 3;
                currentWeather = "ThunderStorm";
                break;

            case weatherType.SnowStorm:
                uniStormSystem.temperature = 20;
                uniStormSystem.weatherForecaster = 3;
                currentWeather = "SnowStorm";
                break;

            case weatherType.PartlyCloudy:
                uniStormSystem.weatherForecaster = 4;
                currentWeather = "PartlyCloudy";
                break;

            case weatherType.MostlyClearWithDust:
                uniStormSystem.weatherForecaster = 7;
                currentWeather = "MostlyClearWithDust";
                break;

            case weatherType.Sunny:
                uniStormSystem.weatherForecaster = 8;
                currentWeather = "Sunny";
                break;

            case weatherType.LightningBugs:
                // LightningBugs pairs forecaster code 10 with a temperature of 80.
                uniStormSystem.temperature = 80;
                uniStormSystem.weatherForecaster = 10;
                currentWeather = "LightningBugs";
                break;

            case weatherType.MostlyCloudy:
                uniStormSystem.weatherForecaster = 11;
                currentWeather = "MostlyCloudy";
                break;

            case weatherType.HeavyRainNoThunder:
                uniStormSystem.weatherForecaster = 12;
                currentWeather = "HeavyRainNoThunder";
                break;

            case weatherType.FallingLeaves:
                // FallingLeaves sets monthCounter to 8 along with forecaster code 13.
                uniStormSystem.monthCounter = 8;
                uniStormSystem.weatherForecaster = 13;
                currentWeather = "FallingLeaves";
                break;
            default:
                break;
        }

        // A value outside the enum falls to default, which changes nothing but still calls
        // InstantWeather.
        uniStormSystem.InstantWeather(); //Changes the weather instantly without lerping
    }

    #endregion

    #region Triggers

    /// <summary>
    /// Every collider entering the trigger goes through the name check in changeWeatherInTrigger.
    /// </summary>
    void OnTriggerEnter(Collider obj)
    {
        changeWeatherInTrigger(obj);
    }


    void OnTriggerExit(Collider obj)
    {
        if (obj.gameObject.name.Equals("Kimba"))
        {
            // The int Range excludes its upper bound, so it yields 1, 2 or 3.
            int i = UnityEngine.Random.Range(1, 4);
            randomWeatherChange(i);
        }
    }
    /// <summary>
    /// Maps 1, 2 and 3 to sunny, light rain and mostly cloudy. Any other number also gives sunny.
    /// </summary>
    private void randomWeatherChange(int random)
    {
        switch (random)
        {
            case 1:
                changeWeather(weatherType.Sunny);
                break;
            case 2:
                changeWeather(weatherType.LightRain);
                break;
            case 3:
                changeWeather(weatherType.MostlyCloudy);
                break;
            default:
                changeWeather(weatherType.Sunny);
                break;
        }
    }
    
    /// <summary>
    /// Private overload taking a number from 1 to 9. For example, 5 gives FallingLeaves and 9 gives
    /// PartlyCloudy. Any other number falls back to Sunny.
    /// </summary>
    private void changeWeather(int rndm)
    {
        switch (rndm)
        {
            case 1:
                changeWeather(weatherType.Sunny);
                break;
            case 2:
                changeWeather(weatherType.LightRain);
                break;
            case 3:
                changeWeather(weatherType.HeavyRainNoThunder);
                break;
            case 4:
                changeWeather(weatherType.ThunderStorm);
                break;
            case 5:
                changeWeather(weatherType.FallingLeaves);
                break;
            case 6:
                changeWeather(weatherType.LightningBugs);
                break;
            case 7:
                changeWeather(weatherType.MostlyClearWithDust);
                break;
            case 8:
                changeWeather(weatherType.MostlyCloudy);
                break;
            case 9:
                changeWeather(weatherType.PartlyCloudy);
                break;
            default:
                changeWeather(weatherType.Sunny);
                break;
        }


    }
    private void changeRain()
    {
        // Yields 1 to 3, which pick light rain, heavy rain without thunder, or a thunderstorm. The
        // default branch is not reached from this range.
        int i = UnityEngine.Random.Range(1, 4);
        switch (i)
        {
            case 1:
                changeWeather(weatherType.LightRain);
                break;
            case 2:
                changeWeather(weatherType.HeavyRainNoThunder);
                break;
            case 3:
                changeWeather(weatherType.ThunderStorm);
                break;
            default:
                changeWeather(weatherType.HeavyRainNoThunder);
                break;
        }

    }
    private void changeWeatherInTrigger(Collider obj)
    {
        if (obj.gameObject.name.Equals("Kimba"))
        {
            CancelInvoke();

            // The choice depends on the name of the object carrying this component, not on the
            // collider that entered. Any other name does nothing on entry, though exit still picks
            // a random weather.
            switch (gameObject.name)
            {
                case "SnowTrigger":
                    changeWeather(weatherType.SnowStorm);
                    break;
                case "RainTrigger":

                    changeRain();
                    break;
                case "WeatherChange":

                    // Range(1, 10) yields 1 to 9, which matches the cases of changeWeather(int).
                    int i = UnityEngine.Random.Range(1, 10);
                    changeWeather(i);
                    break;
                default:
                    break;
            }



        }
    }

    #endregion
}
