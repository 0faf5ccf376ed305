/*
 * Empty Unity property attribute that only tags a field for a matching drawer.
 */
using UnityEngine;

public class RsCompactAttribute : PropertyAttribute { }
