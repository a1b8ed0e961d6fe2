/*
 * Shows a player's status: the view receives each status through IFruitPlayerStatusSubscriber and
 * writes it into its text field.
 */
using FruitSlots._SRC.Data;
using TMPro;
using UnityEngine;

namespace FruitSlots._SRC.FSM_PlayerFruit
{
    public interface IFruitPlayerStatusSubscriber
    {
        void SetPlayerStatus(EFruitPlayerStatus status);
    }

    /// <summary>Shows the player's status on the station.</summary>
    public class FruitPlayerStatusView : MonoBehaviour, IFruitPlayerStatusSubscriber
    {
        [SerializeField] private TMP_Text _statusText;

        public void SetPlayerStatus(EFruitPlayerStatus status)
        {
            // Shows the enum member's name, such as Lose.
            _statusText.text = status.ToString();
        }
    }
}
