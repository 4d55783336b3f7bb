/*
 * Enumerations for quality, outline mode, tone mapping and presets, each member given an explicit
 * integer rather than its declaration order.
 */
using UnityEngine;

namespace BeautifyEffect {
    public enum BEAUTIFY_QUALITY {
        BestQuality = 0,
        BestPerformance = 1
    }

    public enum BEAUTIFY_OUTLINE_MODE {
        Depth = 0,
        Sobel = 1
    }

    public enum BEAUTIFY_TMO {
        Linear = 0,
        ACES = 10
    };

    public enum BEAUTIFY_PRESET {
        Soft = 10,
        Medium = 20,
        Strong = 30,
        Exaggerated = 40,
        Custom = 999
    }

}
