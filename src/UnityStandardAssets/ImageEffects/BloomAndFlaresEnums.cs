/*
 * Four small enums of setting choices; three pin explicit integers starting at 0, while
 * HDRBloomMode takes the implicit values 0, 1 and 2.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
        public enum BloomScreenBlendMode {
            Screen = 0,
            Add = 1,
        }


        public enum HDRBloomMode {
            Auto,
            On,
            Off,
        }
    
    
        public enum LensflareStyle34 {
            Ghosting = 0,
            Anamorphic = 1,
            Combined = 2,
        }
    
    
        public enum TweakMode34 {
            Basic = 0,
            Complex = 1,
        }
}
