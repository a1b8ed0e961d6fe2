// Stand-in for the maker's framework (ZalmeNo.Base): behaviours with the game model, a running path,
// and attribute-marked lifetime methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using ZalmeNo.Extensions;
using ZalmeNo.Model;
using ZalmeNo.Path;

namespace ZalmeNo.Base
{
    public static class Settings
    {
        public static GameModel Model { get; set; }
        public static FSM.FSM Fsm { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class OnAwakeAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class OnStartAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class OnUpdateAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class OnDestroyAttribute : Attribute
    {
    }

    public class MonoBehaviourLight : MonoBehaviour
    {
        public GameModel Model => Settings.Model;

        /// <summary>The path this behaviour runs each frame.</summary>
        public CPath Path { get; set; }

        public CPath CreateNewPath() => Path = CPath.Create();

        public void OnDelay(Action action, float seconds) => StartCoroutine(Delay(action, seconds));

        private static IEnumerator Delay(Action action, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        protected virtual void Update() => Path?.Update(Time.deltaTime);
    }

    public class MonoBehaviourExt : MonoBehaviourLight
    {
    }

    /// <summary>Runs its [OnAwake], [OnStart], [OnUpdate] and [OnDestroy] methods at those moments; its [Bind]
    /// methods are EventManager actions under their names from awake to destroy.</summary>
    public class MonoBehaviourExtBind : MonoBehaviourExt
    {
        private readonly List<(string name, Delegate action)> _binds = new List<(string, Delegate)>();
        private EventManager _boundTo;

        protected virtual void Awake()
        {
            Run<OnAwakeAttribute>();
            _boundTo = Model.EventManager;
            foreach (var m in GetType().MethodsWith<BindAttribute>())
            {
                var types = m.GetParameters().Select(p => p.ParameterType).Append(typeof(void)).ToArray();
                var action = Delegate.CreateDelegate(System.Linq.Expressions.Expression.GetDelegateType(types), this, m);
                foreach (var bind in m.GetCustomAttributes<BindAttribute>(true))
                {
                    _binds.Add((bind.Name ?? m.Name, action));
                    _boundTo.Add(bind.Name ?? m.Name, action);
                }
            }
        }

        protected virtual void Start() => Run<OnStartAttribute>();

        protected override void Update()
        {
            base.Update();
            Run<OnUpdateAttribute>();
        }

        protected virtual void OnDestroy()
        {
            Run<OnDestroyAttribute>();
            _binds.ForEach(b => _boundTo.Remove(b.name, b.action));
        }

        private void Run<T>() where T : Attribute => GetType().MethodsWith<T>().ForEach(m => m.Invoke(this, null));
    }
}
