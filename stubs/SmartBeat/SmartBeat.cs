// Stand-in for the SmartBeat crash reporter: nothing is sent; the extra data is kept and the reported
// exception is written to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartBeat
{
    public static class SmartBeat
    {
        static readonly Dictionary<string, string> extraData = new Dictionary<string, string>();

        public static void addExtraData(string key, string value) { extraData[key] = value; }

        public static void HandleLog(Exception exception) { Debug.LogException(exception); }
    }
}
