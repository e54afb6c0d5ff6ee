using UnityEngine;

/// <summary>
/// 物件在原角度與打開角度之間轉動
/// </summary>
public class BodyRotation : MonoBehaviour
{
    /// <summary>
    /// 打開時的z角度
    /// </summary>
    public float openAngle = 90f;

    public float rotationTime = 1f;

    float closeAngle;

    void Awake()
    {
        closeAngle = transform.localRotation.eulerAngles.z;
    }

    public void RotationPlay()
    {
        TweenRotation.Begin(gameObject, rotationTime, Quaternion.Euler(0f, 0f, openAngle));
    }

    public void RotationRevert()
    {
        TweenRotation.Begin(gameObject, rotationTime, Quaternion.Euler(0f, 0f, closeAngle));
    }
}
