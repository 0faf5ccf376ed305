/*
 * Property attribute that only stores the min and max floats given to its constructor.
 */
using UnityEngine;

/// <summary>
/// 数値型の値にAttributeを設定し、最小値から最大値までで指定した値をエディタで設定できるようにする。
/// </summary>
public class RsMinMaxAttribute : PropertyAttribute
{
    public readonly float max;
    public readonly float min;
    public RsMinMaxAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
