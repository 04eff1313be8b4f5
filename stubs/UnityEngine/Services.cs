// Stand-in for the Unity engine's ad service and analytics. The ad service shows no video: it
// answers ready and reports the ad watched to the end, unless a test sets other answers. It never
// sets the purchase flag. Analytics keeps the events it is sent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed, Skipped, Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool ReadyAnswer = true;
        public static ShowResult ShowAnswer = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return ReadyAnswer;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(ShowAnswer);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
        }
    }
}
