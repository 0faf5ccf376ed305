// Stand-ins for Unity's Standard Assets image effects on the camera: they hold their settings; nothing is
// drawn.
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
    public float glowIntensity;
    public int blurIterations;
    public float blurSpread;
    public Color glowTint;
}

public class MotionBlur : MonoBehaviour
{
    public float blurAmount;
    public bool extraBlur;
}

public class TwirlEffect : MonoBehaviour
{
    public float angle;
}

public class NoiseEffect : MonoBehaviour { }

public class SepiaToneEffect : MonoBehaviour { }
