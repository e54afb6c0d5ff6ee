using UnityEngine;
using System.Collections;

/// <summary>
/// 食物消失：不再碰撞，縮小後刪除
/// </summary>
public class DestoryFood : MonoBehaviour
{
    public float shrinkTime = 0.3f;

    public IEnumerator DestoryFoods()
    {
        collider2D.enabled = false;
        TweenScale.Begin(gameObject, shrinkTime, Vector3.zero);
        yield return new WaitForSeconds(shrinkTime);
        Destroy(gameObject);
    }
}
