// Stands in for the Unity engine's Application, Resources, TextAsset and Debug: a plain stand-in.
// The program's folder plays the player's data folder, holding Resources and StreamingAssets.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);

        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        /// <summary>
        /// Raised by Quit, so the host can end the run.
        /// </summary>
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>
        /// Loads the file at path (without its extension) under the Resources folder as a
        /// TextAsset; null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            var folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder))
            {
                return null;
            }

            var file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset(File.ReadAllText(file));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }
}
