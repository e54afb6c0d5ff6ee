using UnityEngine;

/// <summary>
/// 火車上的小怪物：站起來或蹲下
/// </summary>
public class SmallMonsterManage : MonoBehaviour
{
    Animator _animator;

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void ComeUp()
    {
        _animator.SetBool("isUp", true);
    }

    public void ComeDown()
    {
        _animator.SetBool("isUp", false);
    }
}
