/*
 * Factory methods that take effect objects from ObjectPool by name and position them. Some go
 * under a given parent in local space; others go to a world position with z forced to 0. Each
 * method then starts the object's particle system or DOTween animation. Several methods first
 * reset state that a reused object may carry, such as tweens on the transform, a child's scale or
 * a child's visibility. Nothing here returns the objects to the pool.
 */
using UnityEngine;
using DG.Tweening;

public class Effect
{
    public static GameObject createBoxBomb_Ef(Transform parentObj, Vector3 pos)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_bomb");
        effectObj.transform.parent = parentObj.transform;
        effectObj.transform.localPosition = pos;
        effectObj.transform.localScale = new Vector3(128, 128, 128);

        ParticleSystem ps = effectObj.GetComponent<ParticleSystem>();
        ps.Play();

        return effectObj;
    }
    /// <summary>
    /// Spawns four cross effects at pos and slides them 10 units right, left, up and down over 2 s.
    /// For pos (3, 4) they end at (13, 4), (-7, 4), (3, 14) and (3, -6). No object is returned, so
    /// callers cannot reach these four.
    /// </summary>
    public static void createCrossBomb_Ef(Vector3 pos)
    {
        float fRange = 10.0f;
        float duration = 2.0f;
        //x
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_cross");
        effectObj.transform.position = new Vector3(pos.x, pos.y, 0);
        effectObj.transform.DOMoveX(effectObj.transform.position.x + fRange, duration);
        GameObject effectObj2 = ObjectPool.GetInstance().GetObj("ef_cross");
        effectObj2.transform.position = new Vector3(pos.x, pos.y, 0);
        effectObj2.transform.DOMoveX(effectObj2.transform.position.x - fRange, duration);
        //y
        GameObject effectObj3 = ObjectPool.GetInstance().GetObj("ef_cross");
        effectObj3.transform.position = new Vector3(pos.x, pos.y, 0);
        effectObj3.transform.DOMoveY(effectObj3.transform.position.y + fRange, duration);
        GameObject effectObj4 = ObjectPool.GetInstance().GetObj("ef_cross");
        effectObj4.transform.position = new Vector3(pos.x, pos.y, 0);
        effectObj4.transform.DOMoveY(effectObj4.transform.position.y - fRange, duration);
    }
    public static GameObject createCrossBombH_Ef(Transform parentObj, Vector3 pos)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_crossbomb_h");
        effectObj.transform.parent = parentObj.transform;
        effectObj.transform.localPosition = pos;
        effectObj.transform.localScale = new Vector3(150, 150, 150);

        return effectObj;
    }
    public static GameObject createFinder_Ef(Transform parentObj, Vector3 pos)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_highlight");
        effectObj.transform.parent = parentObj.transform;
        effectObj.transform.localPosition = pos;
        effectObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

        // Pauses any tween still attached to this transform before the new rotation is added.
        effectObj.transform.DOPause();
        // Adds 90 degrees about z per loop at linear ease, for 10 loops of 1 s each.
        effectObj.transform.DOBlendableRotateBy(new Vector3(0f, 0f, 90f), 1.0f, RotateMode.Fast).SetLoops(10).SetEase(Ease.Linear);

        return effectObj;
    }
    public static GameObject createJL_CYBomb_Ef(Transform parentObj, Vector3 pos, string cyTxt)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_jl_cyBomb");
        ParticleSystem ps = effectObj.GetComponent<ParticleSystem>();

        effectObj.transform.parent = parentObj.transform;
        effectObj.transform.localPosition = pos;
        // Requires child "cypanel/cy" with a TextMesh; Find returns null otherwise and this line
        // throws.
        effectObj.transform.Find("cypanel/cy").GetComponent<TextMesh>().text = cyTxt;
        // Restores the panel to the prefab's scale on each call, so the scale-up below starts from
        // the same size every time. The prefab is loaded from Resources on every call.
        effectObj.transform.Find("cypanel").localScale = Resources.Load<GameObject>("Prefabs/ef_jl_cyBomb").transform.Find("cypanel").localScale;
        // Adds 1 to each scale axis over 0.5 s; a panel at (1, 1, 1) grows to (2, 2, 2).
        effectObj.transform.Find("cypanel").transform.DOBlendableScaleBy(new Vector3(1f, 1f, 1f), 0.5f);

        ps.Play();

        return effectObj;
    }

    public static GameObject createJL_BallBomb_Ef(Transform parentObj, Vector3 pos)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_jl_ballBomb");
        ParticleSystem ps = effectObj.GetComponent<ParticleSystem>();
        effectObj.transform.parent = parentObj.transform;
        effectObj.transform.localPosition = pos;

        ps.Play();

        return effectObj;
    }

    public static GameObject createLX_LeafBomb_Ef(Transform parentObj, Vector3 pos)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_lx_explosion");
        ParticleSystem ps = effectObj.GetComponent<ParticleSystem>();
        effectObj.transform.parent = parentObj.transform;
        effectObj.transform.localPosition = pos;

        ps.Play();

        return effectObj;
    }
    public static GameObject createLX_LeafFailBomb_Ef(Transform parentObj, Vector3 pos)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_lx_fail_explosion");
        ParticleSystem ps = effectObj.GetComponent<ParticleSystem>();
        effectObj.transform.parent = parentObj.transform;
        effectObj.transform.localPosition = pos;

        ps.Play();

        return effectObj;
    }

    /// <summary>
    /// World-space variant: x and y come from pos, z is always 0, and the object is not reparented.
    /// </summary>
    public static GameObject createPD_CYBomb_Ef(Vector3 pos)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_pd_explosion");
        ParticleSystem ps = effectObj.GetComponent<ParticleSystem>();
        effectObj.transform.position = new Vector3(pos.x, pos.y, 0);

        ps.Play();

        return effectObj;
    }
    public static GameObject createPD_Sad_Ef(Vector3 pos)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_pd_sad");
        ParticleSystem ps = effectObj.GetComponent<ParticleSystem>();
        effectObj.transform.position = new Vector3(pos.x, pos.y, 0);

        ps.Play();

        return effectObj;
    }

    public static GameObject createFHL_Ok_Ef(Vector3 pos, bool bThreeci)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_fhl_ok");
        ParticleSystem ps = effectObj.GetComponent<ParticleSystem>();
        effectObj.transform.position = new Vector3(pos.x, pos.y, 0);

        // Both branches set the tip's state, so it never depends on how the object was left
        // earlier.
        if (!bThreeci)
        {
            effectObj.transform.Find("tip").gameObject.SetActive(false);
        }
        else
        {
            effectObj.transform.Find("tip").gameObject.SetActive(true);
        }

        ps.Play();

        return effectObj;
    }

    public static GameObject createPP_Ok_Ef(Vector3 pos)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_pp_ok");
        ParticleSystem ps = effectObj.GetComponent<ParticleSystem>();
        effectObj.transform.position = new Vector3(pos.x, pos.y, 0);

        ps.Play();

        return effectObj;
    }

    /// <summary>
    /// An ori of 1 tilts the effect 90 degrees about x; any other value turns it 90 degrees about
    /// y. Scale is reset to 1 first.
    /// </summary>
    public static GameObject createHSJL_Cross_Ef(Vector3 pos,int ori)
    {
        GameObject effectObj = ObjectPool.GetInstance().GetObj("ef_hsjl_cross");
        effectObj.transform.localScale = new Vector3(1, 1, 1);

        if (ori == 1)
        {
            effectObj.transform.eulerAngles = new Vector3(90, 0, 0);
        }
        else
        {
            effectObj.transform.eulerAngles = new Vector3(0, 90, 0);
        }
        effectObj.transform.position = new Vector3(pos.x, pos.y, 0);

        ParticleSystem ps = effectObj.GetComponent<ParticleSystem>();
        ps.Play();

        return effectObj;        
    }
}
