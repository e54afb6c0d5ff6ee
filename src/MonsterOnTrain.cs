/*
 * Every frame, collects the SmallMonsterManage components under this object, raises the last one
 * found and lowers all the others; a single monster is simply raised.
 */
using UnityEngine;

public class MonsterOnTrain : MonoBehaviour
{
    public SmallMonsterManage[] parentChild; 

    void Start()
    {
    }

    void Update()
    {
        IDOrder();
    }

    /// <summary>
    /// 小怪物ID編號的排列
    /// </summary>
    void IDOrder()
    {
        // Rescanning each frame picks up monsters as they are added or removed.
        parentChild = transform.GetComponentsInChildren<SmallMonsterManage>();
        if (parentChild.Length != 0)
        {
            if (parentChild.Length < 2)
            {
                parentChild[0].ComeUp();
            }
            else
            {
                parentChild[parentChild.Length - 1].ComeUp();
                for (int i = 0; i < parentChild.Length - 1; i++)
                {
                    parentChild[i].ComeDown();
                }
            }
        }
    }
}
