/*
 * Moves the scene objects wave1, wave2 and wave3 back and forth along their local x axis, each
 * following a sine of one shared phase.
 */
using UnityEngine;

public class wavemover : MonoBehaviour
{
    private float alpha;
    private static float PIx2 = 6.2831855f;
    private Transform wave1;
    private Transform wave2;
    private Transform wave3;

    void Start()
    {
        wave1 = GameObject.Find("wave1").transform;
        wave2 = GameObject.Find("wave2").transform;
        wave3 = GameObject.Find("wave3").transform;
    }

    void Update()
    {
        // The phase advances 0.04 per frame, not per second, and wraps by subtracting 2π once it
        // reaches it.
        if (alpha < PIx2)
        {
            alpha = alpha + 0.04f;
        }
        else
        {
            alpha = alpha - PIx2;
        }

        wave1.Translate(Mathf.Sin(alpha) * 2f * Time.deltaTime, 0, 0);
        wave2.Translate(Mathf.Sin(-alpha) * 2f * Time.deltaTime, 0, 0);
        wave3.Translate(Mathf.Sin(alpha) * 1.5f * Time.deltaTime, 0, 0);
    }
}
