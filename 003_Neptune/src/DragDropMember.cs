/*
 * Lets a guild member slot be dragged onto a slot of the opposite group to exchange places. At
 * drag start it saves the item's transform, name, labels and icon states, and leaves a clone in
 * the original place with icons hidden and the info text blanked. The dragged object is lifted
 * under the UI Root and drawn on top. On release over a slot of the other group, the clone takes
 * the target's place, the target takes the original place, and the callback reports both ids.
 * Otherwise the item slides back; either way moveReset destroys it and restores the clone.
 */
using UnityEngine;

public class DragDropMember : UIDragDropItem
{

    enum MemberType
    {
        BEFORE,
        AFTER,
    }

    /// <summary>
    /// Copy left in the original slot while this object is dragged; after release it becomes the
    /// slot's item.
    /// </summary>
    private GameObject clone;

    /// <summary>
    /// Group the drag started from, set from whether the object's name contains "Before"; any other
    /// name counts as AFTER.
    /// </summary>
    private MemberType baseMemberType;

    private GameObject target;

    /// <summary>
    /// Receives the dragged member's id and the id of the member it was exchanged with.
    /// </summary>
    public delegate void dragDropFinished(int originMemberId, int targetMemberId);

    public dragDropFinished mCallBack;

    /// <summary>
    /// Icon states saved at drag start so that moveReset can restore them on the clone.
    /// </summary>
    private bool masterActive;

    private bool subMasterActive;

    private bool thumbActive;

    private bool selectedActvive;

    private bool positionSettingActive;

    /// <summary>
    /// Original parent and local transform, reused to place the exchanged target in the vacated
    /// slot.
    /// </summary>
    private Transform parentTrans;

    private Vector3 localPosition;

    private Quaternion localRotation;

    private Vector3 localScale;

    private string objectName;

    /// <summary>
    /// Slot number and info text saved at drag start; the number goes to the target and the info
    /// text is restored on the clone.
    /// </summary>
    private string itemIndex;

    private string itemInfo;

    private int itemId;

    private uTeamMemberList itemData;

    private int targetId;

    public int MemberId
    {
        set {
            // The setter only stores and logs the value; it updates no display.
            LogHelper.Log("value origin=" + _id);
            if (_id != value)
            {
                LogHelper.Log("value=" + value);
                _id = value;
            }
        }

        get
        {
            return _id;
        }
    }

    private int _id;

    protected override void OnDragDropStart()
    {
        LogHelper.Log("OnDragDropStart");
        mTrans = transform;

        // Icon visibility is captured before the clone hides its icons.
        masterActive = transform.Find("MemberInfo/GuildMaster").gameObject.activeInHierarchy;

        subMasterActive = transform.Find("MemberInfo/SubMaster").gameObject.activeInHierarchy;

        thumbActive = transform.Find("MemberInfo/Thumbneil").gameObject.activeInHierarchy;

        selectedActvive = transform.Find("MemberInfo/Selection").gameObject.activeInHierarchy;

        positionSettingActive = transform.Find("MemberInfo/Ribon").gameObject.activeInHierarchy;

        parentTrans = transform.parent;

        localPosition = transform.localPosition;

        localRotation = transform.localRotation;

        localScale = transform.localScale;

        objectName = transform.gameObject.name;

        itemIndex = transform.Find("Base/Label_No").GetComponent<UILabel>().text;

        itemId = transform.GetComponent<DragDropMember>().MemberId;

        itemData = transform.GetComponent<UIViewGuildMemItemSummary>().GuildMemberData;

        // Empty slots, shown by a hidden thumbnail, get no clone; release then does nothing.
        if (!thumbActive)
        {
            LogHelper.Log("No User");
            return;
        }

        // The clone is a child of the same parent and takes the saved position, rotation, scale
        // and name, so it sits exactly where the item was.
        clone = NGUITools.AddChild(transform.parent.gameObject, base.gameObject);

        clone.transform.localPosition = localPosition;

        clone.transform.localRotation = localRotation;

        clone.transform.localScale = localScale;

        clone.name = objectName;

        // Id, callback and member data are assigned explicitly so that the clone carries them.
        clone.transform.GetComponent<DragDropMember>().MemberId = itemId;

        itemInfo = clone.transform.Find("MemberInfo/Label_Info").GetComponent<UILabel>().text;

        // The info text is blanked during the drag and restored from itemInfo by moveReset.
        clone.transform.Find("MemberInfo/Label_Info").GetComponent<UILabel>().text = "ー";

        clone.transform.GetComponent<DragDropMember>().mCallBack = mCallBack;

        clone.transform.GetComponent<UIViewGuildMemItemSummary>().GuildMemberData = itemData;

        clone.layer = 5;

        disableGameObject(clone);

        if (transform.gameObject.name.IndexOf("Before") != -1)
        {
            baseMemberType = MemberType.BEFORE;
        }
        else
        {
            baseMemberType = MemberType.AFTER;
        }

        // The dragged object leaves its list for the UI Root. Its collider is turned off so the
        // object under the pointer at release is a slot rather than the item itself, and a panel
        // with sorting order 100 draws it above the list.
        transform.parent = GameObject.Find("UI Root").transform;

        transform.gameObject.GetComponent<BoxCollider>().enabled = false;

        UIPanel tmpPanel = gameObject.AddComponent<UIPanel>();

        tmpPanel.sortingOrder = 100;

        base.OnDragDropStart();
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        LogHelper.Log("OnDragDropMove");
        base.OnDragDropMove(delta);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        LogHelper.Log("OnDragDropRelease");
        if (clone == null)
        {
            return;
        }
        if (surface != null)
        {
            // && binds tighter than ||, so only a drop from a Before slot onto an After slot, or
            // the reverse, exchanges; a drop anywhere else slides back.
            if (baseMemberType == MemberType.BEFORE && surface.name.IndexOf("After") != -1 || baseMemberType == MemberType.AFTER && surface.name.IndexOf("Before") != -1)
            {
                // The target id is read before its slot is rearranged; the surface must carry a
                // DragDropMember.
                int targetMemberId = surface.transform.GetComponent<DragDropMember>().MemberId;
                // The clone takes the target's place, number label and name, and the target takes
                // the saved original place, number and name, so the two exchange slots.
                clone.transform.parent = surface.transform.parent;
                clone.transform.localPosition = surface.transform.localPosition;
                clone.transform.localRotation = surface.transform.localRotation;
                clone.transform.localScale = surface.transform.localScale;
                clone.transform.Find("Base/Label_No").GetComponent<UILabel>().text = surface.transform.Find("Base/Label_No").GetComponent<UILabel>().text;
                clone.name = surface.transform.gameObject.name;

                surface.transform.parent = parentTrans;
                surface.transform.localPosition = localPosition;
                surface.transform.localRotation = localRotation;
                surface.transform.localScale = localScale;
                surface.name = objectName;
                surface.transform.Find("Base/Label_No").GetComponent<UILabel>().text = itemIndex;
                surface.transform.GetComponent<DragDropMember>().mCallBack = mCallBack;

                LogHelper.Log("dev memberId=" + itemId);
                LogHelper.Log("dev targetMemberId=" + targetMemberId);

                if (mCallBack != null)
                {
                    mCallBack(itemId, targetMemberId);
                }
                else
                {
                    LogHelper.Log("mCallBack is null");
                }
                // Called at once here, with no tween.
                moveReset();
            }
            else
            {
                // Slides back to the clone's world position over 0.5 seconds and names moveReset
                // as the completion handler.
                iTween.MoveTo(gameObject, iTween.Hash("x", clone.transform.position.x, "y", clone.transform.position.y, "time", 0.5f, "oncomplete", "moveReset", "oncomletetarget", gameObject));
            }
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", clone.transform.position.x, "y", clone.transform.position.y, "time", 0.5f, "oncomplete", "moveReset", "oncomletetarget", gameObject));
        }
        base.OnDragDropRelease(surface);
    }

    public void moveReset()
    {
        // Destroy takes effect at the end of the frame; the clone then gets its saved info text
        // and icon states back.
        Destroy(gameObject);
        clone.transform.Find("MemberInfo/Label_Info").GetComponent<UILabel>().text = itemInfo;
        enableGameObject(clone);
    }

    private void disableGameObject(GameObject targetObj)
    {
        targetObj.transform.Find("MemberInfo/GuildMaster").gameObject.SetActive(false);

        targetObj.transform.Find("MemberInfo/SubMaster").gameObject.SetActive(false);

        targetObj.transform.Find("MemberInfo/Thumbneil").gameObject.SetActive(false);

        targetObj.transform.Find("MemberInfo/Ribon").gameObject.SetActive(false);
    }

    private void enableGameObject(GameObject targetObj)
    {
        targetObj.transform.Find("MemberInfo/GuildMaster").gameObject.SetActive(masterActive);

        targetObj.transform.Find("MemberInfo/SubMaster").gameObject.SetActive(subMasterActive);

        targetObj.transform.Find("MemberInfo/Thumbneil").gameObject.SetActive(thumbActive);

        targetObj.transform.Find("MemberInfo/Ribon").gameObject.SetActive(positionSettingActive);
    }

}
