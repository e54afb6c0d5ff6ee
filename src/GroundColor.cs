/*
 * Greys out or restores one level floor. Locking shows lockObject and tints child sprites, Ferr2D
 * terrain vertex colours and particle start colours to half grey; unlocking hides lockObject and
 * sets all of them back to white. The child lists are gathered once in Awake, so objects added
 * later are not recoloured.
 */
using UnityEngine;

/// <summary>
/// 關卡地面基礎設置代碼
/// </summary>
public class GroundColor : MonoBehaviour 
{
    /// <summary>
    /// 鎖掉關卡的物件
    /// </summary>
    public GameObject lockObject;

    /// <summary>
    /// UI精靈陣列
    /// </summary>
    public SpriteRenderer[] childSpriteRenderer;

    public Ferr2DT_PathTerrain[] childFerr2DT_PathTerrain;

    /// <summary>
    /// 拉環移動的粒子效果
    /// </summary>
    public ParticleSystem[] trainParticleSystem;

    void Awake()
    {
        // GetComponentsInChildren also returns components on this object itself and, by default,
        // skips inactive children.
        childSpriteRenderer = transform.GetComponentsInChildren<SpriteRenderer>();
        childFerr2DT_PathTerrain = transform.GetComponentsInChildren<Ferr2DT_PathTerrain>();
        trainParticleSystem = transform.GetComponentsInChildren<ParticleSystem>();
    }

    /// <summary>
    /// 地面被鎖後的背景灰掉效果
    /// </summary>
    public void GroundLock()
    {
        lockObject.SetActive(true);
        for (int i = 0; i < childSpriteRenderer.Length; i++)
        {
            // Sprites on objects named White keep their colour when locked, though unlocking still
            // sets them to white.
            if (childSpriteRenderer[i].gameObject.name != "White")
            {
                childSpriteRenderer[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
            }
        }
        for (int i = 0; i < childFerr2DT_PathTerrain.Length; i++)
        {

            childFerr2DT_PathTerrain[i].vertexColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            // Rebuilds each terrain path after its vertex colour changes.
            childFerr2DT_PathTerrain[i].RecreatePath(true);
        }

        for (int i = 0; i < trainParticleSystem.Length; i++)
        {
            trainParticleSystem[i].startColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }
    
    /// <summary>
    /// 地面被解鎖
    /// </summary>
    public void GroundUnlock()
    {
        lockObject.SetActive(false);
        for (int i = 0; i < childSpriteRenderer.Length; i++)
        {
            childSpriteRenderer[i].color = new Color(1f, 1f, 1f, 1f);
        }
        for (int i = 0; i < childFerr2DT_PathTerrain.Length; i++)
        {
            childFerr2DT_PathTerrain[i].vertexColor = new Color(1f, 1f, 1f, 1f);
            childFerr2DT_PathTerrain[i].RecreatePath(true);
        }
        for (int i = 0; i < trainParticleSystem.Length; i++)
        {
            trainParticleSystem[i].startColor = new Color(1f, 1f, 1f, 1f);
        }
    }
}
