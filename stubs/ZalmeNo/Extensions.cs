// Stand-in for the maker's framework (ZalmeNo.Extensions, ZalmeNo.Utils, ZalmeNo.Tools, ZalmeNo.Log):
// the small helpers the game and the framework call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZalmeNo
{
    public static class Log
    {
        public static void Error(object message) => UnityEngine.Debug.LogError(message);
        public static void Debug(string message) => UnityEngine.Debug.Log(message);
    }
}

namespace ZalmeNo.Extensions
{
    public static class ReflectionExtensions
    {
        private static readonly Dictionary<(Type, Type), List<MethodInfo>> Cache = new Dictionary<(Type, Type), List<MethodInfo>>();

        /// <summary>The methods of the class chain that carry the attribute, base class first; an override
        /// stands once, in its most derived declaration.</summary>
        public static List<MethodInfo> MethodsWith<TAttribute>(this Type type) where TAttribute : Attribute
        {
            lock (Cache)
            {
                if (!Cache.TryGetValue((type, typeof(TAttribute)), out var found))
                    Cache[(type, typeof(TAttribute))] = found = Find<TAttribute>(type);
                return found;
            }
        }

        private static List<MethodInfo> Find<TAttribute>(Type type) where TAttribute : Attribute
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            var methods = chain.SelectMany(t => t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
            return methods.GroupBy(m => m.GetBaseDefinition()).Select(g => g.Last())
                .Where(m => m.IsDefined(typeof(TAttribute), true)).ToList();
        }
    }
}

namespace ZalmeNo.Utils
{
    public static class ArrayExtensions
    {
        public static void ForEach<T>(this T[] array, Action<T> action) => Array.ForEach(array, action);
    }
}

namespace ZalmeNo.Tools
{
    public static class Constants
    {
        /// <summary>The name of the event the model raises when the key's value changes.</summary>
        public static string OnChanged(this string key) => "On" + key + "Changed";
    }
}

namespace ZalmeNo.Settings
{
    public static class ModelKeys
    {
        /// <summary>The model key of the list of player FSMs.</summary>
        public const string PlayerFsms = "playerfsms";
    }
}
