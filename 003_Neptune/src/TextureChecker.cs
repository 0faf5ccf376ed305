/*
 * Runs in edit mode to swap the material of each UITexture under this object for one loaded from
 * Resources at that texture's AssetBundlePath, and can put the originals back. Load records each
 * target's texture and material in orgList before swapping. Reset restores from that list and
 * drops the restored entries. Clean nulls the assets and forgets matching records. Load and Clean
 * skip textures whose path is null or empty.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class TextureChecker : MonoBehaviour
{
    public class OrgData
    {
        public UITexture target;
        public Texture orgTex;
        public Material orgMat;

        public OrgData(UITexture target, Texture tex, Material mat)
        {
            this.target = target;
            orgTex = tex;
            orgMat = mat;
        }
    }

    /// <summary>
    /// When true, only the material is swapped, restored or cleared, and mainTexture is left as it
    /// is.
    /// </summary>
    public bool materialOnly = true;

    public bool includeInactive = true;

    /// <summary>
    /// A second Load before Reset adds another record for the same target, whose saved values are
    /// the assets loaded by the first call.
    /// </summary>
    List<OrgData> orgList = new List<OrgData>();

    [ContextMenu("Load")]
    public void Load()
    {
        foreach(var t in this.GetComponentsInChildren<UITexture>(includeInactive)){
            if(t){
                var tablePath = t.AssetBundlePath;
                if(string.IsNullOrEmpty(tablePath)){
                    continue;
                }
                
                orgList.Add(new OrgData(t, t.mainTexture, t.material));
                if (!materialOnly)
                {
                    t.mainTexture = Resources.Load<Texture2D>(tablePath);
                }
                t.material = Resources.Load<Material>(tablePath);
            }
        }
    }

    [ContextMenu("Reset")]
    public void Reset()
    {
        var tmp = new List<OrgData>();

        foreach (var d in orgList)
        {
            // Entries whose UITexture has been destroyed fail this check and remain in orgList.
            if (d.target)
            {
                if (!materialOnly)
                {
                    d.target.mainTexture = d.orgTex;
                }
                d.target.material = d.orgMat;

                tmp.Add(d);
            }
        }

        // Entries are removed after the loop because changing orgList while enumerating it would
        // throw.
        foreach(var t in tmp){
            orgList.Remove(t);
        }
    }

    [ContextMenu("Clean")]
    public void Clean()
    {
        var tmp = new List<UITexture>();

        foreach (var t in this.GetComponentsInChildren<UITexture>(includeInactive))
        {
            if (t)
            {
                var tablePath = t.AssetBundlePath;
                if (string.IsNullOrEmpty(tablePath))
                {
                    continue;
                }

                if (!materialOnly)
                {
                    t.mainTexture = null;
                }
                t.material = null;

                tmp.Add(t);
            }
        }

        foreach (var t in tmp)
        {
            if (t)
            {
                orgList.RemoveAll(item => item.target == t);
            }
        }
    }

    private void OnApplicationQuit()
    {
        Reset();
    }
}
