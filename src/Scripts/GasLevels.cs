/*
 * Rolls random readings for four gases, rounds them to two decimals and exposes them read-only.
 * SetGasValues(true) keeps every gas inside its normal range. SetGasValues(false) pushes one gas,
 * or all four, out of range and then runs the alarm check. Awake rolls a normal set.
 */
using UnityEngine;

public class GasLevels : MonoBehaviour
{
    float o2_level;
    float co_level;
    float no2_level;
    float nh3_level;
    AudioSource audioSource;

    public float o2 { get { return o2_level; } }
    public float co { get { return co_level; } }
    public float no2 { get { return no2_level; } }
    public float nh3 { get { return nh3_level; } }

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        SetGasValues(true);
    }

    public void SetGasValues(bool isOk)
    {
        // Random.Range with floats includes both ends. The normal ranges therefore end exactly at
        // the thresholds used in Alert, for example CO up to 20 against an alarm above 20.
        o2_level = RoundToTwoDecimals(Random.Range(18f, 20.9f)); // o2 can be max 20.9
        co_level = RoundToTwoDecimals(Random.Range(0f, 20f));
        no2_level = RoundToTwoDecimals(Random.Range(0f, 0.5f));
        nh3_level = RoundToTwoDecimals(Random.Range(0f, 20f));

        if(!isOk)
        {
            // The integer Random.Range excludes its maximum, so the result is 0 to 4. Cases 1 to 4
            // spoil one gas each, and 0 falls to the default and spoils all four, each outcome
            // having a one in five chance.
            switch(Random.Range(0, 5))
            {
                case 1:
                    o2_level = RoundToTwoDecimals(Random.Range(10f, 18f));
                    break;
                case 2:
                    co_level = RoundToTwoDecimals(Random.Range(20f, 75f));
                    break;
                case 3:
                    no2_level = RoundToTwoDecimals(Random.Range(1f, 2f));
                    break;
                case 4:
                    nh3_level = RoundToTwoDecimals(Random.Range(20f, 50f));
                    break;
                default:
                    o2_level = RoundToTwoDecimals(Random.Range(10f, 18f));
                    co_level = RoundToTwoDecimals(Random.Range(20f, 75f));
                    no2_level = RoundToTwoDecimals(Random.Range(1f, 2f));
                    nh3_level = RoundToTwoDecimals(Random.Range(20f, 50f));
                    break;
            }

            Alert();

        }
    }

    float RoundToTwoDecimals(float value)
    {
        // For example, 18.456 becomes 1845.6, rounds to 1846 and divides back to 18.46.
        return Mathf.RoundToInt(value * 100) / 100f;
    }

    void Alert()
    {
        bool isBad = false;

        // A single gas past its threshold is enough to sound the alarm.
        if (o2_level < 18 || co_level > 20 || no2_level > 1 || nh3_level > 20)
        {
            isBad = true;
        }

        if (isBad && audioSource != null)
        {
            // The sound is started only if it is not already playing, so repeated bad rolls do not
            // restart it.
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
            }
        }

    }
}
