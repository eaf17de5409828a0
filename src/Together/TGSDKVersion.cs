/*
 * Holds the SDK version string in a public static field.
 */
using UnityEngine;

namespace Together
{
    public class TGSDKVersion
    {
        public static string TGSDKVERSION = "1.8.2";

        public TGSDKVersion()
        {
        }
    }
}
