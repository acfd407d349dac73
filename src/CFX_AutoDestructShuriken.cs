/*
 * Polls the attached particle system every half second and, once it and all its children have
 * finished, either deactivates the game object or destroys it, depending on OnlyDeactivate.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 219
#pragma warning disable 168

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();

        while (ps != null)
        {
            yield return new WaitForSeconds(0.5f);
            // IsAlive(true) also checks child systems, so one child still emitting keeps the whole
            // object alive.
            if (!ps.IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(gameObject);
                break;
            }
        }
    }
}
