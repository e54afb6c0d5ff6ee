using UnityEngine;

/// <summary>
/// 玩家火車行為控制：依拉環拉動的距離前進或後退
/// </summary>
public class TrainMove : MonoBehaviour
{
    public enum TrainControl
    {
        PlayerControl,
        NobodyControl,
    }
    public TrainControl _trainControl = TrainControl.PlayerControl;

    /// <summary>
    /// 拉環拉到底時的速度
    /// </summary>
    public float maxSpeed = 5f;

    /// <summary>
    /// 停車：玩家操作時火車停住
    /// </summary>
    public bool stopMove;

    /// <summary>
    /// 可否後退
    /// </summary>
    public bool canBack = true;

    /// <summary>
    /// 每個FixedUpdate量到的火車速度
    /// </summary>
    public Vector2 actualVelocity;

    DragPullRing _dragPullRing;

    void Start()
    {
        _dragPullRing = GameObject.FindWithTag("PullRing").GetComponent<DragPullRing>();
    }

    /// <summary>
    /// 沒有玩家操作時，火車只受外力
    /// </summary>
    void FixedUpdate()
    {
        if (_trainControl == TrainControl.PlayerControl)
        {
            float speed = stopMove ? 0f : _dragPullRing.pull * maxSpeed;
            if (speed < 0f && !canBack)
            {
                speed = 0f;
            }
            rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);
        }
        actualVelocity = rigidbody2D.velocity;
    }

    /// <summary>
    /// mode為ForceMode2D的數值，1是Impulse
    /// </summary>
    public void TrainAddRelativeForce(Vector2 force, int mode)
    {
        rigidbody2D.AddRelativeForce(force, (ForceMode2D)mode);
    }
}
