/*
 * Sets up the weather once at scene start from TimeOfTheDay.wheater: it activates the matching
 * cloud object, turns rain on or off and dims the listed materials' emission. In the two rain
 * cases it also polls the aircraft's height to hide rain above it.
 */
using UnityEngine;

public class CloudManager : MonoBehaviour
{

    public GameObject wheatherClearSky;
    public GameObject wheatherSomeClouds;
    public GameObject wheatherRaining;
    public GameObject wheatherThunderStorm;
    public GameObject rain;

    private Aircraft aircraft;
    public Material[] materialsToDarken;

    /// <summary>
    /// Channels are given on a 0–255 scale and divided by 255, so 80 becomes about 0.31.
    /// </summary>
    void SetColor(float r, float g, float b)
    {
        foreach (Material aMaterial in materialsToDarken)
        {
            aMaterial.SetColor("_Emission", new Color(r / 255f, g / 255f, b / 255f));
        }
    }

    void deactivateLensFlare()
    {
        // Needs a scene object named "Sun Light" with a Light component.
        GameObject light = GameObject.Find("Sun Light");
        light.GetComponent<Light>().flare = null;
    }

    // Use this for initialization
    void Start()
    {
        aircraft = UnityEngine.Object.FindObjectOfType<Aircraft>();

        if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_CLEAR_SKY)
        {
            wheatherClearSky.SetActive(true);
            rain.SetActive(false);
            SetColor(80, 80, 80);
        }
        else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_SOME_CLOUDS)
        {
            wheatherSomeClouds.SetActive(true);
            rain.SetActive(false);
            SetColor(64, 64, 64);
        }

        else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_RAINING)
        {
            deactivateLensFlare();
            wheatherRaining.SetActive(true);
            rain.SetActive(true);
            // The first call comes after 0.5 s and repeats every 0.5 s, so the rain keeps tracking
            // the aircraft's height.
            InvokeRepeating("checkAltitude", 0.5f, 0.5f);
            SetColor(50, 50, 50);
            // Divides the shared fog density by ten, so 0.01 becomes 0.001.
            RenderSettings.fogDensity /= 10;
            RenderSettings.fogColor = Color.white;
        }

        else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_THUNDER_STORM)
        {
            deactivateLensFlare();
            wheatherThunderStorm.SetActive(true);
            rain.SetActive(true);
            InvokeRepeating("checkAltitude", 0.5f, 0.5f);
            SetColor(50, 50, 50);
            RenderSettings.fogDensity /= 10;
            RenderSettings.fogColor = Color.white;
        }
    }

    void checkAltitude()
    {
        // Above 9000 on y the rain is hidden, and at or below 9000 it is shown again.
        if (this.aircraft.transform.position.y > 9000f)
        {
            rain.SetActive(false);
        }
        else
        {
            rain.SetActive(true);
        }
    }
}
