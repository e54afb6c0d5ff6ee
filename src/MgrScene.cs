using UnityEngine;

/// <summary>
/// 每個場景管理的基礎：依是否已購買完整版鎖上或解鎖場景
/// </summary>
public class MgrScene : MonoBehaviour
{
    void Awake()
    {
        App.MgrUnlock.m_Scene = this;
    }

    /// <summary>
    /// 所有物件Awake之後才鎖或解鎖
    /// </summary>
    void Start()
    {
        if (App.MgrUnlock.isUnlocked)
        {
            Unlock();
        }
        else
        {
            Lock();
        }
    }

    public virtual void Lock()
    {
        Debug.Log(gameObject.name + " locked");
    }

    public virtual void Unlock()
    {
        Debug.Log(gameObject.name + " unlocked");
    }
}
