/*
 * Serializable value type holding one achievement's per-platform IDs, image name, completion flag
 * and current and maximum progress.
 */
using System;

namespace Profile {
    [Serializable]
    public struct AchievementElement {
        public string androidID;
        public string imageName;
        public string iosID;
        public string name;
        public bool isAchDone;
        public float valueCurrent;
        public float valueMax;
    }
}
