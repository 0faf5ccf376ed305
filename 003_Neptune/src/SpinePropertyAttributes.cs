using UnityEngine;

/// <summary>Field attribute to display a dropdown of spine skins</summary>
public class SpineSkin : PropertyAttribute {
    /// <summary>Filter the visible skins to only those that start with this string.</summary>
    public string startsWith = string.Empty;
    /// <summary>Field name to for a second constraint. Example: skinField = "skeletonDataAsset"</summary>
    public string dataField = string.Empty;

    /// <summary>
    /// Both parameters are optional and default to empty strings, which are stored unchanged.
    /// </summary>
    public SpineSkin (string startsWith = "", string dataField = "") {
        this.startsWith = startsWith;
        this.dataField = dataField;
    }
}

/// <summary>Field attribute to display a dropdown of spine animations</summary>
public class SpineAnimation : PropertyAttribute {
    /// <summary>Filter the visible animations to only those that start with this string.</summary>
    public string startsWith = string.Empty;
    /// <summary>Field name to for a second constraint. Example: skinField = "skeletonDataAsset"</summary>
    public string dataField = string.Empty;

    /// <summary>
    /// Same optional parameters as SpineSkin, defaulting to empty strings.
    /// </summary>
    public SpineAnimation (string startsWith = "", string dataField = "") {
        this.startsWith = startsWith;
        this.dataField = dataField;
    }
}

/// <summary>Field attribute to display a dropdown of atlas</summary>
public class SpineAtlasRegion : PropertyAttribute {
    /// <summary>
    /// Takes no settings; the attribute only marks the field.
    /// </summary>
    public SpineAtlasRegion() {
    }
}
