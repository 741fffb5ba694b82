// Stand-in for the game's Android plug-in (com.google.dex.Utils) and Unity's player activity: a plain
// device stand-in that answers from this machine and prints the messages and toasts it is asked to show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();
    }
}

namespace com.google.dex
{
    public static class Utils
    {
        public static bool isGooglePlayServicesAvailable(bool showDialog, bool finishOnFail)
        {
            return true;
        }

        /// <summary>
        /// Installed means a program of that name on this machine's PATH.
        /// </summary>
        public static bool isAppInstalled(AndroidJavaObject activity, string packageName)
        {
            return (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator).Any(dir => File.Exists(Path.Combine(dir, packageName)));
        }

        public static string getAccountName(AndroidJavaObject activity)
        {
            return Environment.UserName + "@" + Environment.MachineName;
        }

        public static int getVersionCode()
        {
            return 1;
        }

        public static string getApplicationName(AndroidJavaObject activity)
        {
            return AppDomain.CurrentDomain.FriendlyName;
        }

        public static string getLanguage(AndroidJavaObject activity)
        {
            return CultureInfo.CurrentUICulture.Name;
        }

        public static string getSysId(AndroidJavaObject activity)
        {
            return Environment.MachineName;
        }

        public static void composeMessage(AndroidJavaObject activity, string phoneNo, string text)
        {
            Console.WriteLine("SMS to " + phoneNo + ": " + text);
        }

        public static void toast(AndroidJavaObject activity, string text)
        {
            Console.WriteLine("Toast: " + text);
        }

        public static void toastLong(AndroidJavaObject activity, string text)
        {
            Console.WriteLine("Toast (long): " + text);
        }
    }
}
