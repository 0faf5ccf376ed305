/*
 * Derives from RsSingleton<APIAsync> and adds only an empty public constructor.
 */
using UnityEngine;

public class APIAsync : RsSingleton<APIAsync>
{
    public APIAsync()
    {
    }
}
