using UnityEngine;

/// <summary>
/// 物件在原位與目標位置之間移動
/// </summary>
public class BodyMove : MonoBehaviour
{
    /// <summary>
    /// 目標位置（localPosition）
    /// </summary>
    public Vector3 targetPosition;

    public float moveTime = 1f;

    Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.localPosition;
    }

    public void MovePlayForward()
    {
        TweenPosition.Begin(gameObject, moveTime, targetPosition);
    }

    public void MovePlayReverse()
    {
        TweenPosition.Begin(gameObject, moveTime, startPosition);
    }
}
