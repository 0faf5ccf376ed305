/*
 * Marks a field for a custom drawer and stores a Type in propType.
 */
using System;
using UnityEngine;

public class RsBitMaskAttribute : PropertyAttribute
{
    public System.Type propType;
    public RsBitMaskAttribute(System.Type aType)
    {
        propType = aType;
    }
}
