using UnityEngine;

/// <summary>
/// This example uses AudioListener.GetSpectrumData to analyze the spectrum data for the currently played back audio.
/// The LineRenderer's height is set by using the data from the spectrum
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioSourceGetSpectrumDataExample : MonoBehaviour
{
    LineRenderer liner;

    void Awake()
    {
        liner = gameObject.GetComponent<LineRenderer>();
    }

    void Update()
    {
        float[] spectrum = new float[256];
        float pos = 0;

        AudioListener.GetSpectrumData(spectrum, 0, FFTWindow.Rectangular);

        // Bins 1 to 205 are drawn to positions 0 to 204, so the LineRenderer needs at least 205
        // positions; bin 0 and the top 50 bins are not drawn.
        for (int i = 1; i < spectrum.Length - 50; i++)
        {
            pos = i;
            liner.SetPosition(i - 1, new Vector3(-.09f, Mathf.Clamp((Mathf.Log(spectrum[i]) / 210) + 2.09f - 1/(pos+40) , 1.9f, 2.0941f), (pos-1) / 700 - .1912f));
        }
    }
}
