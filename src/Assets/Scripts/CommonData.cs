/*
 * Keeps a static AdMob-initialized flag that outlives any single scene.
 */
using UnityEngine;

namespace Assets.Scripts
{
    internal class CommonData
    {
        public static bool IsAdMobInit = false;//Google Admob初期化時true

    }
}
