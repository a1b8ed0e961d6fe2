// Stand-in for the maker's framework (ZalmeNo.FSM): a state machine driving attribute-marked state methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZalmeNo.Extensions;
using ZalmeNo.Model;

namespace ZalmeNo.FSM
{
    [AttributeUsage(AttributeTargets.Class)]
    public class StateAttribute : Attribute
    {
        public StateAttribute(string name, bool log = true)
        {
            Name = name;
            Log = log;
        }

        public string Name { get; }

        /// <summary>Whether entering the state is written to the log.</summary>
        public bool Log { get; }
    }

    /// <summary>Runs on entering the state; every one of the class chain, base first.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class EnterAttribute : Attribute
    {
    }

    /// <summary>Runs on leaving the state.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ExitAttribute : Attribute
    {
    }

    /// <summary>Runs every Time seconds while the state is active.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class LoopAttribute : Attribute
    {
        public LoopAttribute(float time)
        {
            Time = time;
        }

        public float Time { get; }
    }

    /// <summary>Runs once, Time seconds after entering the state.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class OneAttribute : Attribute
    {
        public OneAttribute(float time)
        {
            Time = time;
        }

        public float Time { get; }
    }

    public abstract class AState
    {
        public GameModel Model => Base.Settings.Model;
        public FSM Parent { get; internal set; }
        public string Name => GetType().GetCustomAttribute<StateAttribute>().Name;
    }

    public class FSM
    {
        private readonly Dictionary<string, AState> _states = new Dictionary<string, AState>();
        private AState _current;
        private int _changes;
        private float _elapsed;
        private readonly Dictionary<MethodInfo, float> _timers = new Dictionary<MethodInfo, float>();

        public string Current => _current?.Name;

        public void Add(AState state)
        {
            state.Parent = this;
            _states[state.Name] = state;
        }

        public void Start(string name) => Change(name);

        public void Change(string name, bool log = true)
        {
            var previous = _current;
            if (previous != null && !Run<ExitAttribute>(previous)) return;
            _current = _states[name];
            _changes++;
            _elapsed = 0;
            _timers.Clear();
            if (log && _current.GetType().GetCustomAttribute<StateAttribute>().Log) Log.Debug($"FSM: {previous?.Name} -> {name}");
            Run<EnterAttribute>(_current);
        }

        /// <summary>Advances the active state's time: its [One] methods fire once, its [Loop] methods every period.</summary>
        public void Update(float deltaTime)
        {
            if (_current == null) return;
            var state = _current;
            _elapsed += deltaTime;
            foreach (var m in state.GetType().MethodsWith<OneAttribute>())
            {
                if (_timers.ContainsKey(m) || _elapsed < m.GetCustomAttribute<OneAttribute>(true).Time) continue;
                _timers[m] = float.MaxValue;
                if (!Call(state, m)) return;
            }
            foreach (var m in state.GetType().MethodsWith<LoopAttribute>())
            {
                var period = m.GetCustomAttribute<LoopAttribute>(true).Time;
                if (_elapsed < _timers.GetValueOrDefault(m, period)) continue;
                _timers[m] = _elapsed + period;
                if (!Call(state, m)) return;
            }
        }

        /// <summary>Calls the active state's methods bound to the name; other states do not hear it.</summary>
        public void Invoke(string name, params object[] args)
        {
            var state = _current;
            if (state == null) return;
            foreach (var m in state.GetType().MethodsWith<BindAttribute>())
                if (m.GetCustomAttributes<BindAttribute>(true).Any(b => (b.Name ?? m.Name) == name) && !Call(state, m, args)) return;
        }

        private bool Run<T>(AState state) where T : Attribute => state.GetType().MethodsWith<T>().All(m => Call(state, m));

        /// <summary>Calls a state method; false when the call changed the state.</summary>
        private bool Call(AState state, MethodInfo method, object[] args = null)
        {
            var changes = _changes;
            var count = method.GetParameters().Length;
            try
            {
                method.Invoke(state, (args ?? Array.Empty<object>()).Take(count).ToArray());
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return changes == _changes && _current == state;
        }
    }
}
