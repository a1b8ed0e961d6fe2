// Stand-in for the maker's framework (ZalmeNo.Path): a sequence of timed steps run by its behaviour each frame.
using System;
using System.Collections.Generic;

namespace ZalmeNo.Path
{
    public class CPath
    {
        private readonly List<(float time, Action<float> step)> _steps = new List<(float, Action<float>)>();
        private int _index;
        private float _elapsed;

        public static CPath Create() => new CPath();

        /// <summary>True while steps remain; steps added to a running path run after it.</summary>
        public bool IsPlaying => _index < _steps.Count;

        public CPath Wait(float seconds) => Add(seconds, _ => { });
        public CPath Action(Action action) => Add(0, _ => action());

        /// <summary>A step that lasts time seconds and reports its progress from 0 to 1.</summary>
        internal CPath Add(float time, Action<float> step)
        {
            _steps.Add((time, step));
            return this;
        }

        public void Update(float deltaTime)
        {
            _elapsed += deltaTime;
            while (IsPlaying)
            {
                var (time, step) = _steps[_index];
                if (_elapsed < time)
                {
                    step(_elapsed / time);
                    return;
                }
                _elapsed -= time;
                _index++;
                step(1);
            }
            _elapsed = 0;
        }
    }

    public static class EasingPath
    {
        public static CPath EasingLinear(this CPath path, float time, float from, float to, Action<float> action) =>
            path.Add(time, t => action(from + (to - from) * t));
    }
}
