/*
 * Opens and closes a mouth by tweening target's z rotation as the player crosses two alternating
 * triggers. The right trigger opens it to toAngle and the left one closes it back to fromAngle,
 * each arming the other.
 */
using UnityEngine;

public class OpenMouseManage : MonoBehaviour 
{
    public GameObject m_leftTrigger;

    public GameObject m_rightTrigger;

    public GameObject target;

    public float fromAngle = 359.9f;

    public float toAngle = 330f;

    public float rotationTime = 1f;

    void Start() 
    {
        // Starts by tweening to the closed angle, so the mouth settles shut over rotationTime.
        TweenRotation.Begin(target, rotationTime, Quaternion.Euler(0f, 0f, fromAngle));

        m_leftTrigger.SetActive (false);
        m_rightTrigger.SetActive (true);
        
        Collider2DEvent.Get(m_rightTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) 
        {
            if(other.tag == "Player")
            {
                TweenRotation.Begin(target, rotationTime, Quaternion.Euler(0f, 0f, toAngle));
                m_rightTrigger.SetActive (false);
                m_leftTrigger.SetActive (true);
                App.MgrAudio.Play("mouth_open", false, 1f, 1f);
            }
        };
        Collider2DEvent.Get(m_leftTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) 
        {
            if(other.tag == "Player")
            {
                TweenRotation.Begin(target, rotationTime, Quaternion.Euler(0f, 0f, fromAngle));
                m_leftTrigger.SetActive (false);
                m_rightTrigger.SetActive (true);
                App.MgrAudio.Play("mouth_close", false, 1f, 1f);
            }
        };
    }
}
