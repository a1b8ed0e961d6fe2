/*
 * Displays a named jackpot: SetValue makes the object visible, then writes the name and the value
 * formatted by GameUtils.FormatValue into two assigned text fields.
 */
using SolreTec;
using ZalmeNo.Base;
using ZalmeNo.Extensions;
using ZalmeNo.Model;
using ZalmeNo.Tools;
using TMPro;
using UnityEngine;

public class JackpotController : MonoBehaviourExt
{
    [SerializeField]
    private TMP_Text jackpotText;

    [SerializeField]
    private TMP_Text jackpotName;

    public void SetValue(string jackpotName, ulong value)
    {
         SetActive(true);
         this.jackpotName.text = jackpotName;
         jackpotText.text = GameUtils.FormatValue(value);
    }
    
    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
