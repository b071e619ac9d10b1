// Stand-in for Prime31's Facebook plug-in and its helpers (Facebook, FacebookCombo, FacebookManager, HTTPVerb, P31Error, Json, Utils): login opens a session as the local account of the sign-in setting (LocalAccount), whose graph requests and dialogs answer from that setting.
using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>Set by login (or by the game from a stored one) while a session is open; logout clears it.</summary>
        public string accessToken;

        public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler)
        {
            graphRequest(path, verb, null, completionHandler);
        }

        /// <summary>
        /// Answers at once, in the Graph API's shape: "me" with the local account's id and name, "me/friends" with its friends
        /// under "data" (id, name, picture.data.url). With no session or another path, an error and no result.
        /// </summary>
        public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
        {
            if (completionHandler == null) return;
            if (string.IsNullOrEmpty(accessToken)) { completionHandler("No Facebook session.", null); return; }
            LocalAccount account = LocalAccount.Load();
            if (path == "me")
                completionHandler(null, new Dictionary<string, object> { { "id", account.Id }, { "name", account.Name } });
            else if (path == "me/friends")
                completionHandler(null, new Dictionary<string, object> { { "data", account.Friends.Select(f => (object)new Dictionary<string, object>
                {
                    { "id", f.Id }, { "name", f.Name },
                    { "picture", new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", string.Empty } } } } },
                }).ToList() } });
            else
                completionHandler("Unknown graph path: " + path, null);
        }
    }

    public static class FacebookCombo
    {
        /// <summary>The last app request's id.</summary>
        internal static int LastRequest;

        public static void init() { }

        /// <summary>Opens a session for the local account at once, through FacebookManager.sessionOpenedEvent.</summary>
        public static void login()
        {
            Facebook.instance.accessToken = "local-" + LocalAccount.Load().Id;
            FacebookManager.SessionOpened();
        }

        public static void logout() { Facebook.instance.accessToken = null; }

        /// <summary>
        /// The "apprequests" dialog sends a request to the friends its "to" option names (comma-separated ids) and completes
        /// with the URL Facebook redirects to, fbconnect://success?request=ID&amp;to%5B0%5D=ID...; with no session, another
        /// dialog or an invitee who is not a friend, it fails.
        /// </summary>
        public static void showDialog(string dialogType, Dictionary<string, string> options)
        {
            if (string.IsNullOrEmpty(Facebook.instance.accessToken)) { FacebookManager.DialogFailed(new P31Error { message = "No Facebook session." }); return; }
            if (dialogType != "apprequests") { FacebookManager.DialogFailed(new P31Error { message = "Unknown dialog: " + dialogType }); return; }
            string[] invitees = (options.TryGetValue("to", out string to) ? to : string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            List<LocalAccount.Friend> friends = LocalAccount.Load().Friends;
            string stranger = invitees.FirstOrDefault(id => friends.All(f => f.Id != id));
            if (invitees.Length == 0 || stranger != null) { FacebookManager.DialogFailed(new P31Error { message = "Not a friend: " + stranger }); return; }
            string url = "fbconnect://success?request=" + ++LastRequest;
            for (int i = 0; i < invitees.Length; i++) url += "&to%5B" + i + "%5D=" + Uri.EscapeDataString(invitees[i]);
            FacebookManager.DialogCompletedWithUrl(url);
        }
    }

    public static class FacebookManager
    {
        public static event Action sessionOpenedEvent;
        public static event Action<P31Error> loginFailedEvent;
        public static event Action<string> dialogCompletedWithUrlEvent;
        public static event Action<P31Error> dialogFailedEvent;

        internal static void SessionOpened() { if (sessionOpenedEvent != null) sessionOpenedEvent(); }
        internal static void DialogCompletedWithUrl(string url) { if (dialogCompletedWithUrlEvent != null) dialogCompletedWithUrlEvent(url); }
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
