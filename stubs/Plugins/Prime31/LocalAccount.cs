// The setting of the sign-in stand-ins (Facebook, Play Game Services): the local account they sign in, its friends and the game's Play Games achievements, kept in SignIn.json in the working folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Prime31
{
    /// <summary>
    /// The local account: Id and Name (the Facebook user and the Play Games player), Friends (Facebook friends; a friend who
    /// plays is a member of the game server's store whose Kid is the friend's Id), and Achievements (those the game has on
    /// Play Games, with what it has unlocked). The file is written with these defaults when it is missing, and again when an
    /// achievement is unlocked.
    /// </summary>
    public sealed class LocalAccount
    {
        public sealed class Friend
        {
            public string Id, Name;
        }

        public sealed class Achievement
        {
            public string Id, Name, Description;
            public bool Unlocked;
        }

        public const string FileName = "SignIn.json";

        static readonly JsonSerializerOptions Format = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        static string s_path;
        static LocalAccount s_inMemory;

        public string Id = "100001", Name = "Local Player";
        public List<Friend> Friends = new List<Friend> { new Friend { Id = "100002", Name = "Ann" }, new Friend { Id = "100003", Name = "Ben" } };
        public List<Achievement> Achievements = new List<Achievement>
        {
            new Achievement { Id = "achievement_first_run", Name = "First Run", Description = "Play a run." },
            new Achievement { Id = "achievement_first_invite", Name = "Good Company", Description = "Invite a friend." },
        };

        /// <summary>
        /// Starts the plug-ins afresh, as a new app process: no Facebook session, not signed in to Play Games, and the setting
        /// read from path (null: the defaults, kept in memory).
        /// </summary>
        public static void Use(string path)
        {
            s_path = path;
            s_inMemory = null;
            Facebook.instance.accessToken = null;
            FacebookCombo.LastRequest = 0;
            PlayGameServices.Player = null;
        }

        /// <summary>The setting as it is now in its file.</summary>
        public static LocalAccount Load()
        {
            if (s_path == null) return s_inMemory ?? (s_inMemory = new LocalAccount());
            if (File.Exists(s_path)) return JsonSerializer.Deserialize<LocalAccount>(File.ReadAllText(s_path), Format);
            LocalAccount account = new LocalAccount();
            account.Save();
            return account;
        }

        public void Save()
        {
            if (s_path != null) File.WriteAllText(s_path, JsonSerializer.Serialize(this, Format));
        }
    }
}
