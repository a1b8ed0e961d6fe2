// Stand-in for the maker's framework (ZalmeNo.Model): the game model with change events, and the event manager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using ZalmeNo.Tools;

namespace ZalmeNo.Model
{
    public class GameModel
    {
        private readonly Dictionary<string, object> _values;

        public GameModel(Dictionary<string, object> values)
        {
            _values = values;
        }

        public EventManager EventManager { get; } = new EventManager();

        public object Get(string key) => _values.TryGetValue(key, out var value) ? value : null;
        public T Get<T>(string key) => Get(key, default(T));
        public T Get<T>(string key, T defaultValue) => _values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;
        public long GetLong(string key) => Convert.ToInt64(Get(key) ?? 0L);
        public bool GetBool(string key, bool defaultValue = false) => Get(key, defaultValue);
        public List<T> GetList<T>(string key) => Get<List<T>>(key) ?? new List<T>();

        /// <summary>Stores the value; when it changed, invokes "On" + key + "Changed".</summary>
        public void Set(string key, object value)
        {
            if (_values.ContainsKey(key) && Equals(Get(key), value)) return;
            _values[key] = value;
            Refresh(key);
        }

        public void Refresh(string key) => EventManager.Invoke(key.OnChanged());
    }

    public class EventManager
    {
        private readonly Dictionary<string, List<Delegate>> _actions = new Dictionary<string, List<Delegate>>();

        public void AddAction(string name, Action action) => Add(name, action);
        public void AddAction<T>(string name, Action<T> action) => Add(name, action);
        public void AddAction<T1, T2>(string name, Action<T1, T2> action) => Add(name, action);
        public void AddAction<T1, T2, T3>(string name, Action<T1, T2, T3> action) => Add(name, action);
        public void AddAction<T1, T2, T3, T4>(string name, Action<T1, T2, T3, T4> action) => Add(name, action);
        public void RemoveAction(string name, Action action) => Remove(name, action);
        public void RemoveAction<T>(string name, Action<T> action) => Remove(name, action);
        public void RemoveAction<T1, T2>(string name, Action<T1, T2> action) => Remove(name, action);
        public void RemoveAction<T1, T2, T3>(string name, Action<T1, T2, T3> action) => Remove(name, action);
        public void RemoveAction<T1, T2, T3, T4>(string name, Action<T1, T2, T3, T4> action) => Remove(name, action);

        internal void Add(string name, Delegate action)
        {
            if (!_actions.TryGetValue(name, out var list)) _actions[name] = list = new List<Delegate>();
            list.Add(action);
        }

        internal void Remove(string name, Delegate action)
        {
            if (_actions.TryGetValue(name, out var list)) list.Remove(action);
        }

        /// <summary>Calls every action under that name that takes that many arguments.</summary>
        public void Invoke(string name, params object[] args)
        {
            if (!_actions.TryGetValue(name, out var list)) return;
            foreach (var action in list.Where(a => a.Method.GetParameters().Length == args.Length).ToList())
            {
                try
                {
                    action.DynamicInvoke(args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    /// <summary>Marks a method called when its name (or the given name) is invoked: an FSM event in a state,
    /// an EventManager action in a MonoBehaviourExtBind.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class BindAttribute : Attribute
    {
        public BindAttribute(string name = null)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
