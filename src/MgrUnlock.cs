using UnityEngine;

/// <summary>
/// 完整版解鎖：向商店購買，買到後解鎖目前場景
/// </summary>
public class MgrUnlock : MonoBehaviour
{
    /// <summary>
    /// 目前開啟的場景
    /// </summary>
    public MgrScene m_Scene;

    public bool isUnlocked { get; private set; }

    /// <summary>
    /// 已購買時回傳true；否則向商店購買並回傳false，商店回覆已付款時解鎖場景並呼叫onUnlock
    /// </summary>
    public bool CheckUnlock(System.Action onUnlock)
    {
        if (isUnlocked)
        {
            return true;
        }
        Store.Buy(delegate(bool paid)
        {
            if (paid)
            {
                isUnlocked = true;
                m_Scene.Unlock();
                if (onUnlock != null)
                {
                    onUnlock();
                }
            }
        });
        return false;
    }
}
