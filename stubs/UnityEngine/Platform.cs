// Stand-in for Unity's platform services (Unity cannot be had here): Screen (a 1080x1920 phone), Cursor,
// Debug (standard output), PlayerPrefs (a key=value file beside the program) and Social (no sign-in service).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>The screen: a phone held upright.</summary>
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>The mouse cursor.</summary>
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    /// <summary>Logging to standard output.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }
    }

    /// <summary>Saved settings, kept in PlayerPrefs.txt beside the program (key=value lines), written on each change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> mValues;

        private static string FilePath => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        private static Dictionary<string, int> Values
        {
            get
            {
                if (mValues == null)
                {
                    mValues = new Dictionary<string, int>();
                    foreach (string line in File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0])
                    {
                        int i = line.IndexOf('=');
                        if (i > 0 && int.TryParse(line.Substring(i + 1), out int value))
                        {
                            mValues[line.Substring(0, i)] = value;
                        }
                    }
                }
                return mValues;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    /// <summary>The platform's social service. There is no sign-in service here: the user is never signed in,
    /// so a report fails.</summary>
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }
    }
}
