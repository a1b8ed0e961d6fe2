/*
 * Renders a seven-segment style number: the real text goes into one label, and a row of '8' digits
 * sits behind it in a second label as the unlit segments. The first '.' or ',' is copied to the
 * same position in that row.
 */
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FruitSlots._SRC.FSM_PlayerFruit
{
    public class DigitalText : MonoBehaviour
    {
        [SerializeField]
        private TMP_Text _text;
        [SerializeField]
        private TMP_Text _textBack;
        [SerializeField]
        private int _minDigits;

        public void SetText(string text)
        {
            _text.text = text;
            // With _minDigits 6 and text "12.5", the backing row starts as "888888" and the point
            // at index 2 turns it into "88.888".
            int length = Mathf.Max(_minDigits, text.Length);
            StringBuilder sb = new StringBuilder(new string('8', length));
            int sepIndex = text.IndexOf('.');
            if (sepIndex >= 0)
                sb[sepIndex] = '.';
            else
            {
                sepIndex = text.IndexOf(',');
                if (sepIndex >= 0)
                    sb[sepIndex] = ',';
            }

            _textBack.text = sb.ToString();
        }

        private void TestSet(string str)
        {
            SetText(str);
        }
    }
}
