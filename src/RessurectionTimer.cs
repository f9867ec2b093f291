/*
 * Fills the video and shop bars from empty to full over ableToReviveDuration seconds, then sets
 * finished; it restarts each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Serialization;

public class RessurectionTimer : MonoBehaviour
{

    /// <summary>
    /// How long the user has to choose whether he wants to resurrect;
    /// </summary>
    public float ableToReviveDuration = 8;

    [FormerlySerializedAs("fill")]
    public Image fillVideo;
    public Image fillShop;
    public bool finished;

    public void Start()
    {
        // On the first activation both OnEnable and Start run, so two timers fill the bars in
        // step.
        StartCoroutine(DoTimer());
    }

    void OnEnable()
    {
        StartCoroutine(DoTimer());
    }

    public IEnumerator DoTimer()
    {
        fillVideo.fillAmount = 0;
        fillShop.fillAmount = 0;
        // Time.time is scaled time, so the bars hold still while Time.timeScale is 0.
        float startTime = Time.time;
        while (Time.time - startTime <= ableToReviveDuration)
        {
            // Example: with 8 seconds, each bar is a quarter full after 2 seconds.
            fillVideo.fillAmount = (Time.time - startTime) / ableToReviveDuration;
            fillShop.fillAmount = (Time.time - startTime) / ableToReviveDuration;

            yield return null;
        }

        finished = true;
    }
}
