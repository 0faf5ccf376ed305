/*
 * Property attribute holding only a tooltip string, empty when none is given.
 */
using UnityEngine;

/// <summary>
/// Layerのプルダウンを表示するためのAttribute
/// </summary>
public class RsLayerAttribute : PropertyAttribute
{
    public readonly string tooltip;
    public RsLayerAttribute(string _tooltip = "") { tooltip = _tooltip; }
}
