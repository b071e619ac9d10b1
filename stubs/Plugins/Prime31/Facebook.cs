// Stand-in for Prime31's Facebook plug-in and its helpers (Facebook, FacebookCombo, FacebookManager, HTTPVerb, P31Error, Json, Utils): there is no session, so login, graph requests and dialogs fail through their events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public enum HTTPVerb { GET }

    public class P31Error
    {
        public string message;
        public override string ToString() { return message; }
    }

    public class Facebook
    {
        public static readonly Facebook instance = new Facebook();

        public string accessToken;

        public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler)
        {
            graphRequest(path, verb, null, completionHandler);
        }

        /// <summary>Answers at once with an error and no result.</summary>
        public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
        {
            if (completionHandler != null) completionHandler("No Facebook session.", null);
        }
    }

    public static class FacebookCombo
    {
        public static void init() { }

        /// <summary>Fails at once through FacebookManager.loginFailedEvent.</summary>
        public static void login() { FacebookManager.LoginFailed(new P31Error { message = "Facebook login is not available." }); }

        public static void logout() { Facebook.instance.accessToken = null; }

        public static void showDialog(string dialogType, Dictionary<string, string> options)
        {
            FacebookManager.DialogFailed(new P31Error { message = "No Facebook session." });
        }
    }

    public static class FacebookManager
    {
        public static event Action sessionOpenedEvent;
        public static event Action<P31Error> loginFailedEvent;
        public static event Action<string> dialogCompletedWithUrlEvent;
        public static event Action<P31Error> dialogFailedEvent;

        internal static void LoginFailed(P31Error error) { if (loginFailedEvent != null) loginFailedEvent(error); }
        internal static void DialogFailed(P31Error error) { if (dialogFailedEvent != null) dialogFailedEvent(error); }
    }

    public static class Json
    {
        public static bool useSimpleJson;
    }

    public static class Utils
    {
        public static void logObject(object obj) { Debug.Log(obj); }
    }
}

// Namespaces the game imports but uses nothing from.
namespace P31RestKit { internal static class P31RestKitNamespace { } }
namespace P31RestKit.Json { internal static class P31RestKitJsonNamespace { } }
namespace P31.Utils { internal static class P31UtilsNamespace { } }
