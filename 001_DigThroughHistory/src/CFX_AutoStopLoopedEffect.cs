/*
 * Stops a looping particle effect a set time after its object is enabled, and at that moment also
 * disables a CFX_Demo_Translate component on the same object if there is one.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{

    public float effectDuration = 2.5f;

    float effectTimer;

    void OnEnable()
    {

        // The countdown is rearmed on every enable, so reactivating the object starts the full
        // duration again.
        effectTimer = effectDuration;

    }

    void Update()
    {

        if (effectTimer > 0f)
        {

            effectTimer -= Time.deltaTime;

            if (effectTimer <= 0)
            {

                GetComponent<ParticleSystem>().Stop(true);

                var comp = gameObject.GetComponent<CFX_Demo_Translate>();

                if (comp != null)
                {

                    comp.enabled = false;

                }

            }

        }

    }

}
