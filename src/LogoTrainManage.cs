using UnityEngine;
using System.Collections;

/// <summary>
/// LOGO列車行為控制
/// </summary>
public class LogoTrainManage : MonoBehaviour
{
    public enum TrainState
    {
        Move,
        Stop,
    }
    public TrainState _trainState;

    /***頭和身體***/
    public GameObject trainBodyHead;

    public GameObject trainBodyMiddle;

    /***尾巴***/
    public GameObject trainBodyRear;

    /// <summary>
    /// The COM objects' local positions become the car bodies' centres of mass, which shifts the
    /// pivot the cars tip around.
    /// </summary>
    public GameObject COMofHead;

    public GameObject COMofMiddle;

    public GameObject COMofRear;

    /***輪子***/
    public GameObject[] Wheels;

    /***煞車摩擦火花***/
    public Animator[] brakeSpark;

    /***火車速度***/
    public float speed;

    /***火車煙霧***/
    public Animator trainheadAnim;

    /***接球***/
    public Animator catchballAnim;

    /***停車止擋以及停車隨撞透明板***/
    public GameObject stopTrigger;

    public TweenPosition logoTween;

    /***Title已要求載入***/
    bool isLoadingTitle;

    void Start()
    {
        ///Use center of mass to change the axis of rotation
        trainBodyHead.rigidbody2D.centerOfMass = COMofHead.transform.localPosition;
        trainBodyMiddle.rigidbody2D.centerOfMass = COMofMiddle.transform.localPosition;
        trainBodyRear.rigidbody2D.centerOfMass = COMofRear.transform.localPosition;

        //Disable the animtion of trainhead smoke and cutchball
        trainheadAnim.enabled = false;
        catchballAnim.enabled = false;

        App.MgrAudio.Play("train_come", false, 1f, 1f);

        // The brake sequence fires on the first trigger contact, and the trigger is then
        // deactivated so it runs only once.
        Collider2DEvent.Get(stopTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            if (other != null)
            {
                App.MgrAudio.Play("brake-squeel", false, 1f, 1f);

                //至Activity OFF火車停車止擋
                stopTrigger.SetActive(false);

                //OnOpen close coroutine, animation function and brakeSpark function
                StartCoroutine("AnimationPlay");
                // brakeSpark needs at least three animators.
                brakeSpark[0].Play("BigBrake Animation", -1, 0f);
                brakeSpark[1].Play("SmallBrake Animation", -1, 0f);
                brakeSpark[2].Play("SmallBrake Animation", -1, 0f);
            }
        };
        logoTween.enabled = false;
    }

    /// <summary>
    /// 畫面點擊事件開關
    /// </summary>
    void OnGUI()
    {
        // Any key skips the intro straight to Title and stops the timeline so it does not load a
        // second time; once Title is asked for, further presses are ignored.
        if (Input.anyKeyDown && !isLoadingTitle)
        {
            isLoadingTitle = true;
            App.MgrLevel.Load("Title", 0f, LoadType.StreamAsync);
            StopCoroutine("AnimationPlay");
        }
    }

    void FixedUpdate()
    {
        if (_trainState == TrainState.Move)
        {
            PCControlMove(speed);
        }
        else if (_trainState == TrainState.Stop)
        {
            StopMove();
        }
    }

    /// <summary>
    /// 火車移動速度
    /// </summary>
    void PCControlMove(float speed)
    {
        for (int i = 0; i < Wheels.Length; i++)
        {
            // Speed is negated, so a positive speed drives the train toward negative x.
            Wheels[i].rigidbody2D.velocity = new Vector2(-speed, Wheels[i].rigidbody2D.velocity.y);
            // Let the wheels roll again once the train moves on after a stop.
            Wheels[i].rigidbody2D.fixedAngle = false;
        }
    }

    /// <summary>
    /// stop trian @20150522
    /// </summary>
    void StopMove()
    {
        for (int i = 0; i <= Wheels.Length - 1; i++)
        {
            // fixedAngle freezes the wheels' rotation, which stops the train while the state is
            // Stop.
            Wheels[i].rigidbody2D.fixedAngle = true;
        }
    }

    /// <summary>
    /// 啟動火車動畫
    /// </summary>
    IEnumerator AnimationPlay()
    {
        // The whole timeline runs 0.6+1+0.6+1+2+3 = 8.2s from the trigger to loading Title.
        yield return new WaitForSeconds(0.6f);
        _trainState = TrainState.Stop;
        yield return new WaitForSeconds(1f);
        App.MgrAudio.Play("train_get-coin", false, 1f, 1f);
        catchballAnim.enabled = true;
        yield return new WaitForSeconds(0.6f);
        App.MgrAudio.Play("cartoon_train-horn", false, 1f, 1f);
        trainheadAnim.enabled = true;
        yield return new WaitForSeconds(1f);
        _trainState = TrainState.Move;
        App.MgrAudio.Play("train_come", false, 1f, 1f);
        yield return new WaitForSeconds(2f);
        App.MgrAudio.Stop("train_come");
        logoTween.PlayForward();
        App.MgrAudio.Play("fenrivex_brand", false, 1f, 1f);
        yield return new WaitForSeconds(3f);
        isLoadingTitle = true;
        App.MgrLevel.Load("Title", 0f, LoadType.StreamAsync);
    }

}
