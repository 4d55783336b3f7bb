/*
 * Mode enumerations for image effects, covering anti-aliasing algorithms, bloom tweaking, HDR
 * handling, screen blending and lens-flare styles.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum AAMode
    {
        FXAA2 = 0,
        FXAA3Console = 1,
        FXAA1PresetA = 2,
        FXAA1PresetB = 3,
        NFAA = 4,
        SSAA = 5,
        DLAA = 6
    }

    /// <summary>
    /// With no explicit values, these members number from zero in declaration order.
    /// </summary>
    public enum TweakMode34 { Basic, Complex }

    public enum HDRBloomMode { Auto, On, Off }

    public enum BloomScreenBlendMode { Screen, Add }

    public enum LensflareStyle34
    {
        Ghosting = 0,
        Anamorphic = 1,
        Combined = 2
    }
}
