using UnityEngine;
using System.Collections;

/// <summary>
/// Scene 1: fades in, waits until the plane's landing animation event sets
/// Scene1_Plane.planeOnGround, then fades to Scene1_End.
/// </summary>
public class Scene1 : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Process());
    }

    IEnumerator Process()
    {
        StartCoroutine(StaticParams.AutoFade());
        // Also lets Scene1_Plane.Start clear the flag left set by an earlier landing.
        yield return new WaitForSeconds(1.2f);

        yield return new WaitUntil(() => Scene1_Plane.planeOnGround);

        StartCoroutine(StaticParams.AutoFade("Scene1_End", true));
    }
}
