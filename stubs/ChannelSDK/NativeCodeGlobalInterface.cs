// Stand-in for the native-code interface (com.bribevex.nativecode.NativeCodeGlobalInterface): a release build whose package name is the engine's Application.identifier; sharing logs one line.
using UnityEngine;

namespace com.bribevex.nativecode
{
    public static class NativeCodeGlobalInterface
    {
        public static bool IsDebug() => false;

        public static string GetPackageName() => Application.identifier;

        public static void ShareToWechatTimeLine(string path) => Debug.Log("[NativeCode] ShareToWechatTimeLine " + path);
    }
}
