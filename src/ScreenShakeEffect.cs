/*
 * Keeps one shared instance that jitters its own local position each frame, moving it to a random
 * point on a sphere of the given radius, then puts it back at the origin when the time is up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShakeEffect : MonoBehaviour
{
    public static ScreenShakeEffect instance;

    void Start(){
        if(instance != null && instance != this){
            Destroy(this);
        }
        else{
            instance = this;
        }
    }    

    public static void Shake(float duration, float radius)
    {
        // The instance is assigned in Start, so Shake can only be used after some
        // ScreenShakeEffect has run Start.
        instance.StartCoroutine(instance.ShakeEffect(duration, radius));
    }

    public IEnumerator ShakeEffect(float duration, float radius)
    {
        for(float timer = 0; timer < duration; timer += Time.deltaTime)
        {
            transform.localPosition = Random.onUnitSphere * radius;
            yield return null;
        }

        transform.localPosition = Vector3.zero;
    }
}
