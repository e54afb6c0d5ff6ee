/*
 * A bubble that pops time seconds after Start, or at once when a player, train box or food touches
 * it. Popping enables its Animator and destroys the bubble 1 s later.
 */
using UnityEngine;

public class POPAnimation : MonoBehaviour
{
    [System.NonSerialized]
    public int time;

    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
        // time is a whole number of seconds read here, so it must be set before Start runs.
        Invoke("DrawAnimation", time);
    }

    private void DrawAnimation()
    {
        anim.enabled = true;
        Destroy(gameObject, 1f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" || col.tag == "TrainBox" || col.tag == "Food")//出生時碰到玩家或其他時強制爆炸
        {
            DrawAnimation();
            CancelInvoke("DrawAnimation");
            // Turning the collider off stops later enters, so the pop sound plays only once.
            collider2D.enabled = false;
            App.MgrAudio.MultPlay("big_bubble_pop", 1f, 1f);
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag == "Player" || col.tag == "TrainBox"  || col.tag == "Food")//一直碰或跟著碰到呼叫一次爆炸
        {
            DrawAnimation();
            CancelInvoke("DrawAnimation");
        }
    }
}
