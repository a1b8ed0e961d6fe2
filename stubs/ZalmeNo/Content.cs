// Stand-in for the maker's framework (ZalmeNo.Text, ZalmeNo.Loader, ZalmeNo.Tools.Anims, ZalmeNo.Games.Common.Tools):
// the game's texts, the loader, and the animation components.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using ZalmeNo.Base;
using ZalmeNo.Path;
using ZalmeNo.Games.Common.Tools;

namespace ZalmeNo.Text
{
    public static class Text
    {
        private static Dictionary<string, string> _texts;

        /// <summary>Reads the text file that ships with the game: one "key=text" a line.</summary>
        public static void Load()
        {
            using var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("texts.txt"));
            var texts = new Dictionary<string, string>();
            for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
                if (line.IndexOf('=') is var at and > 0) texts[line[..at].Trim()] = line[(at + 1)..].Trim();
            _texts = texts;
        }

        /// <summary>The text for the key; the key itself when the file has none.</summary>
        public static string Get(string key)
        {
            if (_texts == null) Load();
            return _texts.TryGetValue(key, out var text) ? text : key;
        }
    }
}

namespace ZalmeNo.Loader
{
    /// <summary>Loads the texts, then tells the game FSM, once its Init state is active, with "OnLoadComplete".</summary>
    public class Loader : MonoBehaviour
    {
        private bool _complete;

        private void Update()
        {
            if (_complete || Base.Settings.Fsm?.Current != "Init") return;
            _complete = true;
            Text.Text.Load();
            Base.Settings.Fsm.Invoke("OnLoadComplete");
        }
    }
}

namespace ZalmeNo.Games.Common.Tools
{
    public enum EEasingType
    {
        Linear
    }
}

namespace ZalmeNo.Tools.Anims
{
    /// <summary>An animation on its object: headless, it keeps whether it plays and when it last started.</summary>
    public class AxAnim : MonoBehaviour
    {
        public bool IsPlaying { get; private set; }
        public float LastPlayTime { get; private set; } = float.NegativeInfinity;

        public void Play()
        {
            IsPlaying = true;
            LastPlayTime = Time.time;
        }

        public void Stop() => IsPlaying = false;
    }
}

namespace ZalmeNo.Tools.Anims.VFX
{
    /// <summary>Animates its image's colour over time; a colour set without reset waits for the running one.</summary>
    public class ColorModule : MonoBehaviourLight
    {
        [SerializeField] private Image _image;

        public void SetColor(float time, Color color, EEasingType easing, bool reset = true)
        {
            if (reset || Path == null) CreateNewPath();
            var from = _image.color;
            Path.Action(() => from = _image.color).EasingLinear(time, 0, 1, t => _image.color = Color.Lerp(from, color, t));
        }
    }
}
