// Stand-ins for UnityEngine's Application, SystemLanguage, Time, Screen, Debug and the inspector attributes.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        French,
        German,
        Russian,
        Spanish,
        Unknown
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only five languages are read from the current UI culture and any other gives
                // Unknown, where Unity tells many more languages apart.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "ru": return SystemLanguage.Russian;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineLoop.quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open] " + url);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => unscaledDeltaTime * timeScale;
        /// <summary>
        /// This is fixed at one sixtieth of a second, so deltaTime depends only on timeScale,
        /// unlike Unity, which measures each frame.
        /// </summary>
        public static float unscaledDeltaTime => 1f / 60f;
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + message);
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }
}
