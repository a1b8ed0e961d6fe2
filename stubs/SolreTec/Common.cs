// Stand-in for the maker's framework (SolreTec): per-player keys, money format, scenes, device codes,
// colour sprites and indexed binders.
using UnityEngine;
using UnityEngine.SceneManagement;
using ZalmeNo.Base;
using ZalmeNo.FSM;

namespace SolreTec
{
    public static class CommonUtils
    {
        /// <summary>The model key of a player's field.</summary>
        public static string Field(int index, string name) => $"Player{index}.{name}";

        /// <summary>The event name of a player's event, in the same format as its fields.</summary>
        public static string Event(int index, string name) => Field(index, name);

        /// <summary>Adds the cabinet's service state to a game FSM.</summary>
        public static void AddServiceStates(FSM fsm) => fsm.Add(new Common.SingleGames.Utils.SService());
    }

    public static class GameUtils
    {
        /// <summary>Money in cents as 0.00.</summary>
        public static string FormatValue(long amount) => (amount / 100m).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        public static string FormatValue(ulong amount) => FormatValue((long)amount);
    }

    public static class SceneLogger
    {
        public static void ChangeScene(string sceneName)
        {
            Debug.Log("Scene: " + sceneName);
            SceneManager.LoadScene(sceneName);
        }
    }
}

namespace SolreTec.Common.SingleGames.Utils
{
    /// <summary>Stand-in for the cabinet's service state: the cabinet host, which is not rebuilt, enters it.</summary>
    [State("Service")]
    public class SService : AState
    {
    }
}

namespace SolreTec.Common.Device
{
    public enum ECustomInputCode
    {
        ButtonA,
        VerticalLMove,
        VerticalRMove
    }
}

namespace SolreTec.Common.GameComponents.Colors
{
    public class PlayerColorSpriteCollection
    {
        [SerializeField] private Sprite[] _sprites;

        public Sprite GetSprite(int index) => _sprites[index];
    }
}

namespace SolreTec.Common.Tools.Indexing
{
    /// <summary>A behaviour of one player's index: bound while it is enabled.</summary>
    public abstract class AIndexedBinder : MonoBehaviourLight
    {
        private bool _bound;

        public int Index { get; set; }

        protected virtual void OnEnable()
        {
            if (!_bound) Bind();
        }

        protected virtual void OnDisable()
        {
            if (_bound) Unbind();
        }

        protected virtual void Bind() => _bound = true;
        protected virtual void Unbind() => _bound = false;
    }
}
