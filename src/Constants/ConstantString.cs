/*
 * Groups string constants for default dialog button titles and preference key names.
 */
using UnityEngine;

namespace Constants
{
    public class MessageTitle
    {
        public const string DefaultAffirmativeButtonTitle = "Yes";
        public const string DefaultNegativeButtonTitle = "No";
        public const string DefaultOkButtonTitle = "OK";
    }

    public class Tag
    {

    }

    /// <summary>
    /// This name clashes with UnityEngine.PlayerPrefs, so files using both namespaces must write
    /// the UnityEngine name in full.
    /// </summary>
    public class PlayerPrefs
    {
        public const string PlayerPrefsSound = "Sound";
        public const string PlayerPrefsMusic = "Music";
    }
}
