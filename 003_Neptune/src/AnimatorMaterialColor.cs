/*
 * Keeps the color of the first MeshRenderer on this object or its children matching a serialized
 * color. The color is applied when set through the property, when edited in the inspector, and at
 * Start.
 */
using UnityEngine;

public class AnimatorMaterialColor : MonoBehaviour
{
    [SerializeField]
    private Color m_color = new Color(1, 1, 1, 1);

    public Color color
    {
        get
        {
            return m_color;
        }
        set
        {
            m_color = value;

            SetMaterialColor(value);
        }
    }

    private void OnValidate()
    {
        SetMaterialColor(m_color);
    }

    private void AWake()
    {
        SetMaterialColor(m_color);
    }

    private void Start()
    {
        SetMaterialColor(m_color);
    }

    private void SetMaterialColor(Color color)
    {
        MeshRenderer renderer = GetComponentInChildren<MeshRenderer>();
        if(renderer != null)
        {
            renderer.material.color = color;
        }
    }
}
