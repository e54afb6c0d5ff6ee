/*
 * A rail that carries the train between two ends using two triggers, with only one armed at a
 * time. When the player enters the right trigger, the train gets a push, loses control and is
 * parented under the rail, and after bufferTime the rail moves forward. When the TrainBox enters
 * the left trigger, the same happens in the other direction. Control comes back bufferTime after
 * the rail's moveTime, when the train is unparented.
 */
using UnityEngine;

/* 移動行為控制 */
public class MoveManage : MonoBehaviour 
{
    public enum MoveMode
    {
        Horizontal,
        Vertical,
    }
    public MoveMode _moveMode;

    public GameObject m_MoveRail;

    BodyMove _bodyMove;

    public GameObject m_leftTrigger;

    public GameObject m_rightTrigger;
    
    TrainMove _trainMove;

    /// <summary>
    /// The whole Train object, reparented so it rides the rail; TrainMove itself is found on
    /// HeadBody.
    /// </summary>
    Transform m_Train;

    /// <summary>
    /// 緩衝時間
    /// </summary>
    float bufferTime = 0.6f;

    void Start()
    {
        _bodyMove = m_MoveRail.GetComponent<BodyMove>();

        // Only the right trigger is armed at first; each trigger arms the other when hit, so the
        // rail alternates forward and back.
        m_leftTrigger.SetActive(false);
        m_rightTrigger.SetActive(true);

        _trainMove = GameObject.Find("HeadBody").GetComponent<TrainMove>();
        m_Train = GameObject.Find("Train").transform;

        Collider2DEvent.Get(m_rightTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) 
        {
            if (other.tag == "Player")
            {
                m_rightTrigger.SetActive(false);
                m_leftTrigger.SetActive(true);
                _trainMove.TrainAddRelativeForce(-Vector2.right * 5000, 1);//延續射進力道5000@20150506

                Invoke("MoveStart", bufferTime);//外部穿透緩衝
                TrainCannotControl();
            }
        };
        Collider2DEvent.Get(m_leftTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) 
        {
            if (other.tag == "TrainBox")
            {
                m_leftTrigger.SetActive(false);
                m_rightTrigger.SetActive(true);
                _trainMove.TrainAddRelativeForce(Vector2.right * 5000, 1);//延續射進力道5000@20150506

                Invoke("MoveBack", bufferTime);//外部穿透緩衝
                TrainCannotControl();
            }
        };
    }

    /// <summary>
    /// 移動
    /// </summary>
    void MoveStart() 
    {
        _bodyMove.MovePlayForward();
        // For example, with moveTime 2, control returns 2.6 s after the move starts, or 3.2 s
        // after the trigger.
        Invoke("TrainCanControl", _bodyMove.moveTime + bufferTime );
        // Forward moves push up at the start and down at the end; MoveBack uses the reverse order.
        TrainUpInertia();
        Invoke("TrainDownInertia", _bodyMove.moveTime);
        if (_moveMode == MoveMode.Horizontal)
        {
            // The horizontal clip loops until TrainCanControl stops it; the vertical clip plays
            // once.
            App.MgrAudio.Play("machine_move", true, 1, 0.5f);
        }
        else if (_moveMode == MoveMode.Vertical)
        {
            App.MgrAudio.Play("bridge_change", false, 1f, 0.8f);
        }
    }
    
    /// <summary>
    /// 向后移动
    /// </summary>
    void MoveBack() 
    {
        _bodyMove.MovePlayReverse();
        Invoke("TrainCanControl", _bodyMove.moveTime + bufferTime);
        TrainDownInertia();
        Invoke("TrainUpInertia", _bodyMove.moveTime);
        if (_moveMode == MoveMode.Horizontal)
        {
            App.MgrAudio.Play("machine_move", true, 1f, 0.5f);
        }
        else if (_moveMode == MoveMode.Vertical)
        {
            App.MgrAudio.Play("bridge_change", false, 1f, 0.8f);
        }
    }

    /// <summary>
    /// 火車向上台階的作用力//1000,負值：退,正值：進
    /// </summary>
    void TrainUpInertia() 
    {
        _trainMove.TrainAddRelativeForce(Vector2.up * 4000, 1);
    }

    /// <summary>
    /// 火車向下台階的作用力
    /// </summary>
    void TrainDownInertia()
    {
        _trainMove.TrainAddRelativeForce(-Vector2.up * 5000, 1);//dowm force is larger than up for friction factor
    }

    /// <summary>
    /// 勿讓玩家操作火車
    /// </summary>
    void TrainCannotControl() 
    {
        _trainMove.stopMove = true;
        _trainMove._trainControl = TrainMove.TrainControl.NobodyControl;//添加外物
        // While parented to the rail, the train moves along with it.
        m_Train.parent = m_MoveRail.transform;
    }
    
    /// <summary>
    /// 可以讓玩家操作火車
    /// </summary>
    void TrainCanControl()
    {
        _trainMove.stopMove = false;
        _trainMove._trainControl = TrainMove.TrainControl.PlayerControl;//有玩家操作
        m_Train.parent = null;
        if (_moveMode == MoveMode.Horizontal)
        {
            App.MgrAudio.Stop("machine_move");
        }
    }
}
