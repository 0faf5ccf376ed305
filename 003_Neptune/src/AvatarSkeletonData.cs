using UnityEngine;
using System;

[Serializable]
public class AvatarSkeletonData : response_BASE
{
}
