/*
 * A box monster that pops out when the player enters its trigger while the train moves faster than
 * 1 along x. It animates out, enables its own collider as a click target, hides the trigger and
 * plays its kind's sound 0.6 s later. Clicking hides the monster and plays a reaction sound; 1 s
 * later the collider turns off and the trigger is armed again. The kinds map to monster_1 to
 * monster_4 and mst_oh1 to mst_oh4.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterBoxManage : MonoBehaviour
{
    public enum BoxMonsterKind
    { 
        purple, 
        green,
        blue,
        cyan,
    }
    public BoxMonsterKind _boxMonsterKind;

    Animator anim;

    /// <summary>
    /// 管理SBC與秘密房間觸發
    /// </summary>
    public GameObject m_Trigger;

    TrainMove _trainMove;

    void Start()
    {
        _trainMove = GameObject.Find("Train").GetComponentInChildren<TrainMove>();

        anim = GetComponent<Animator>();
        anim.SetBool("isCome",false);
        // The object's own collider is what gets clicked; it stays off until the monster appears.
        collider2D.enabled = false;

        Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            if (other.tag == "Player")
            {
                // Only x velocity above 1 counts, so a slow, stopped or reversing train does not
                // bring the monster out.
                if (_trainMove.actualVelocity.x > 1f)
                {
                    anim.SetBool("isCome", true);
                    // Drops a pending re-arm from an earlier click, so it cannot switch off the
                    // collider of this new appearance.
                    CancelInvoke("ColliderFalse");
                    collider2D.enabled = true;
                    m_Trigger.SetActive(false);

                    switch (_boxMonsterKind)
                    {
                        case BoxMonsterKind.purple:
                            StartCoroutine(AudioPlay("monster_1"));
                            break;
                        case BoxMonsterKind.green:
                            StartCoroutine(AudioPlay("monster_2"));
                            break;
                        case BoxMonsterKind.blue:
                            StartCoroutine(AudioPlay("monster_3"));
                            break;
                        case BoxMonsterKind.cyan:
                            StartCoroutine(AudioPlay("monster_4"));
                            break;
                    }
                }
            }
        };

        UIEventListener.Get(gameObject).onClick += delegate(GameObject go)
        {
            OnClickMonster();
            // Re-arming waits 1 s after the click.
            Invoke("ColliderFalse", 1f);
        };
    }

    public void OnClickMonster()
    {
        anim.SetBool("isCome", false);

        switch (_boxMonsterKind)
        {
            case BoxMonsterKind.purple:
                // Each kind stops its own appearance sound before playing its reaction sound.
                App.MgrAudio.Stop("monster_1");
                App.MgrAudio.Play("mst_oh1", false, 1f, 1f);
                break;
            case BoxMonsterKind.green:
                App.MgrAudio.Stop("monster_2");
                App.MgrAudio.Play("mst_oh2", false, 1f, 1f);
                break;
            case BoxMonsterKind.blue:
                App.MgrAudio.Stop("monster_3");
                App.MgrAudio.Play("mst_oh3", false, 1f, 1f);
                break;
            case BoxMonsterKind.cyan:
                App.MgrAudio.Stop("monster_4");
                App.MgrAudio.Play("mst_oh4", false, 1f, 1f);
                break;
        }
    }


    /// <summary>
    /// 透明trigger失效
    /// </summary>
    void ColliderFalse()
    {
        collider2D.enabled = false;
        m_Trigger.SetActive(true);
    }

    IEnumerator AudioPlay(string audioName)
    {
        yield return new WaitForSeconds(0.6f);
        App.MgrAudio.Play(audioName, false, 1f, 1f);
    }
}
