/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class UIAnimationQuestJobTreeNew : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
