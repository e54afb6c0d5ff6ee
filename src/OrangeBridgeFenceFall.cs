/*
 * When the player hits m_Trigger, starts both fence animations and a sound. After 0.8 s the body
 * falls under physics and is destroyed 2 s later. Hiding the trigger makes this run only once.
 */
using UnityEngine;

public class OrangeBridgeFenceFall : MonoBehaviour
{
    public GameObject m_Trigger;

    public Animator frontFenceAnimtor;

    public Animator backFenceAnimtor;

    void Start()
    {
        frontFenceAnimtor.enabled = false;
        backFenceAnimtor.enabled = false;

        // Kinematic holds the fence in place until FenceFall hands it to physics.
        rigidbody2D.isKinematic = true;

        Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            if (other.tag == "Player")
            {
                frontFenceAnimtor.enabled = true;
                backFenceAnimtor.enabled = true;
                Invoke("FenceFall", 0.8f);

                m_Trigger.SetActive(false);

                App.MgrAudio.MultPlay("rusty_handle_turn", 1f, 1f);
            }
        };
    }

    void FenceFall()
    {
        rigidbody2D.isKinematic = false;

        Destroy(gameObject, 2f);
    }
}
