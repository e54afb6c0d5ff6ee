using UnityEngine;

/// <summary>
/// 把物件收到的trigger碰撞轉成事件
/// </summary>
public class Collider2DEvent : MonoBehaviour
{
    public delegate void TriggerDelegate(GameObject go, Collider2D other);

    public event TriggerDelegate Event_TriggerEnter2D;

    public static Collider2DEvent Get(GameObject go)
    {
        Collider2DEvent e = go.GetComponent<Collider2DEvent>();
        return e != null ? e : go.AddComponent<Collider2DEvent>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Event_TriggerEnter2D != null)
        {
            Event_TriggerEnter2D(gameObject, other);
        }
    }
}
