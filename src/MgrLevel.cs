using UnityEngine;
using System.Collections;

/// <summary>
/// 場景載入方式
/// </summary>
public enum LoadType
{
    StreamAsync,
    LoadingCacheStreamFadeAsync,
}

/// <summary>
/// 場景載入管理
/// </summary>
public class MgrLevel : MonoBehaviour
{
    public void Load(string level, float delay, LoadType loadType)
    {
        StartCoroutine(LoadLevel(level, delay, loadType));
    }

    IEnumerator LoadLevel(string level, float delay, LoadType loadType)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("Load " + level + " (" + loadType + ")");
        Application.LoadLevelAsync(level);
    }
}
