/*
 * Counts down effectDuration from each enable, then stops the particle system with its children
 * and disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    private float d;

    void OnEnable()
    {
        d = effectDuration;
    }

    void Update()
    {
        // Once d is zero or below this block is skipped, so the stop runs once per enable.
        if (d > 0)
        {
            d -= Time.deltaTime;
            if (d <= 0)
            {
                GetComponent<ParticleSystem>().Stop(true);
                if (gameObject.GetComponent<CFX_Demo_Translate>() != null)
                    gameObject.GetComponent<CFX_Demo_Translate>().enabled = false;
            }
        }
    }
}
