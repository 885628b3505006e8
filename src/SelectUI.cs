/*
 * Shows and hides a lobby selection box, moving a Spine skeleton under it and playing its
 * animation once per show. The m_isShow flag turns repeated ShowUI or HideUI calls into no-ops
 * until the opposite call.
 */
using UnityEngine;

/// <summary>
/// lobby界面的角色选择框
/// </summary>
public class SelectUI : LobbyUI
{
    public Spine.Unity.SkeletonAnimation selectObject;

    protected Transform m_cachedSelectObjTransform;
    /// <summary>
    /// Cached on first access after selectObject is assigned; it stays null while selectObject is
    /// null.
    /// </summary>
    public Transform cachedSelectObjTransform
    {
        get
        {
            if (m_cachedSelectObjTransform == null && selectObject !=null)
            {
                m_cachedSelectObjTransform = selectObject.transform;
            }
            return m_cachedSelectObjTransform;
        }
    }

    private bool m_isShow = false;

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="datas">外部传入的数据参数</param>
    public override void ShowUI(params object[] datas)
    {
        if (!m_isShow)
        {
            gameObject.SetActive(true);
            cachedSelectObjTransform.parent = cachedTransform;
            // Zero local position after reparenting centers the skeleton on this box.
            cachedSelectObjTransform.localPosition = Vector3.zero;

            // Track 0 with loop false plays the clip once.
            selectObject.state.SetAnimation(0, "animation", false);
            m_isShow = true;
        }
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public override void HideUI()
    {
        if (m_isShow)
        {
            gameObject.SetActive(false);
            m_isShow = false;
        }
    }


    public override void Refresh()
    {

    }

}
