using UnityEngine;
using System.Collections;

/// <summary>
/// 常用工具：延遲呼叫、搖晃物件
/// </summary>
public class MgrTool : MonoBehaviour
{
    /// <summary>
    /// 搖晃角度
    /// </summary>
    public float shakeAngle = 10f;

    public void YieldMethod(float seconds, System.Action action)
    {
        StartCoroutine(WaitAndCall(seconds, action));
    }

    IEnumerator WaitAndCall(float seconds, System.Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>
    /// delay秒後左右搖晃go，之後回到原本的角度
    /// </summary>
    public void TweenShake(GameObject go, float delay)
    {
        StartCoroutine(Shake(go, delay));
    }

    IEnumerator Shake(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        Quaternion rotation = go.transform.localRotation;
        for (int i = 0; i < 6; i++)
        {
            go.transform.localRotation = Quaternion.Euler(0f, 0f, rotation.eulerAngles.z + (i % 2 == 0 ? shakeAngle : -shakeAngle));
            yield return new WaitForSeconds(0.05f);
        }
        go.transform.localRotation = rotation;
    }
}
