using UnityEngine;

/// <summary>
/// 玩家沿x拖動的拉環，拉動的距離決定火車前進或後退
/// </summary>
public class DragPullRing : MonoBehaviour
{
    /// <summary>
    /// 拉環最遠可拉的距離
    /// </summary>
    public float maxPull = 2f;

    /// <summary>
    /// -1（拉到底後退）到 1（拉到底前進）
    /// </summary>
    public float pull;

    Vector3 restPosition;

    bool isPulling;

    TrainMove _trainMove;

    void Start()
    {
        restPosition = transform.localPosition;
        _trainMove = GameObject.Find("Train").GetComponentInChildren<TrainMove>();
    }

    void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            PullRingJoin();
            return;
        }
        isPulling = true;
        // A new pull lets the train leave a station it was stopped in.
        if (_trainMove._trainControl == TrainMove.TrainControl.PlayerControl)
        {
            _trainMove.stopMove = false;
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (isPulling)
        {
            float x = Mathf.Clamp(transform.localPosition.x + delta.x - restPosition.x, -maxPull, maxPull);
            transform.localPosition = new Vector3(restPosition.x + x, restPosition.y, restPosition.z);
            pull = x / maxPull;
        }
    }

    /// <summary>
    /// 拉環回到火車上，拉動結束
    /// </summary>
    public void PullRingJoin()
    {
        isPulling = false;
        pull = 0f;
        transform.localPosition = restPosition;
    }
}
