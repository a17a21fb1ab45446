// Stand-in for the analytics SDK (Umeng.Analytics): prints what the game reports to it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Umeng
{
    public static class Analytics
    {
        private static void Report(string call, params object[] args)
        {
            Console.WriteLine("[analytics] " + call + "(" + string.Join(", ", args) + ")");
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Report("Start", appKey, channelId); }
        public static void Event(string eventId) { Report("Event", eventId); }
        public static void Event(string eventId, string label) { Report("Event", eventId, label); }
        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Report("Event", eventId, string.Join(", ", attributes.Select(a => a.Key + "=" + a.Value)));
        }
        public static void StartLevel(string level) { Report("StartLevel", level); }
        public static void FinishLevel(string level) { Report("FinishLevel", level); }
        public static void FailLevel(string level) { Report("FailLevel", level); }
    }
}
