// Stand-in for the Umeng analytics SDK (Analytics, GA): the analytics service is not rebuilt;
// each call is written to the log.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("Umeng start " + appKey + " " + channelId);
        }

        /// <summary>
        /// The flag is only written to the log here; no logging is turned on or off.
        /// </summary>
        public static void SetLogEnabled(bool value)
        {
            Debug.Log("Umeng log " + value);
        }
    }

    public static class GA
    {
        public enum BonusSource
        {
            Wanjiazengsong = 1,
        }

        public enum PaySource
        {
            DianXin = 1,
        }

        private static void Log(string what, params object[] args)
        {
            Debug.Log("Umeng " + what + " " + string.Join(" ", args));
        }

        public static void ProfileSignIn(string userId) { Log("ProfileSignIn", userId); }
        public static void ProfileSignOff() { Log("ProfileSignOff"); }
        public static void SetUserLevel(int level) { Log("SetUserLevel", level); }
        public static void StartLevel(string level) { Log("StartLevel", level); }
        public static void FinishLevel(string level) { Log("FinishLevel", level); }
        public static void FailLevel(string level) { Log("FailLevel", level); }
        public static void Use(string item, int amount, double price) { Log("Use", item, amount, price); }
        public static void Buy(string item, int amount, double price) { Log("Buy", item, amount, price); }
        public static void Bonus(double coin, BonusSource source) { Log("Bonus", coin, source); }
        public static void Bonus(string item, int amount, double price, BonusSource source) { Log("Bonus", item, amount, price, source); }
        public static void Pay(double cash, PaySource source, string item, int amount, double price) { Log("Pay", cash, source, item, amount, price); }
    }
}
