/*
 * Toggles the disconnect message object. The most recent instance to wake registers itself
 * statically, and either the bound OnDisconnect event or a static SetDisconnect call shows or
 * hides its message.
 */
using UnityEngine;
using ZalmeNo.Base;
using ZalmeNo.Model;

namespace FruitSlots._SRC.MainMenu
{
    /// <summary>The message shown while the game server is not connected.</summary>
    public class DisconnectMessage : MonoBehaviourExtBind
    {
        private static DisconnectMessage _instance;

        [SerializeField] private GameObject _message;

        [OnAwake]
        void Register()
        {
            _instance = this;
        }

        public static void SetDisconnect(bool value)
        {
            // With no registered instance this does nothing.
            _instance?._message.SetActive(value);
        }

        [Bind]
        void OnDisconnect()
        {
            SetDisconnect(true);
        }
    }
}
