/*
 * Lays out the active bet tooltips over five stored anchored positions, choosing the slots by how
 * many tooltips are active.
 */
using System.Linq;
using UnityEngine;

public class WinTooltipsManager : MonoBehaviour
{
    /// <summary>
    /// The order here decides which active tooltip takes which slot.
    /// </summary>
    [SerializeField]
    private TooltipController[] betTooltips;

    /// <summary>
    /// UpdateTooltips reads slots 0 to 4, so at least five positions are needed.
    /// </summary>
    [SerializeField]
    private Vector2[] anchoredPositions;
    
    private void InitPositions()
    {
        anchoredPositions = new Vector2[betTooltips.Length];
        for (int i = 0; i < betTooltips.Length; i++)
        {
            anchoredPositions[i] = betTooltips[i].rectTransform.anchoredPosition;   
        }
    }
    
    public void UpdateTooltips()
    {
        var activeTooltips = betTooltips.Where(x => x.gameObject.activeSelf).ToArray();
        
        // One active tooltip goes to slot 2, and two take slots 1 and 4. Three take slots 1, 2 and
        // 4, four skip slot 2, and five fill all slots in order. With none active or more than
        // five, no position changes.
        switch (activeTooltips.Length)
        {
            case 1:
                SetAnchoredPosition(activeTooltips[0], anchoredPositions[2]);
                break;
            case 2:
                SetAnchoredPosition(activeTooltips[0], anchoredPositions[1]);
                SetAnchoredPosition(activeTooltips[1], anchoredPositions[4]);
                break;
            case 3:
                SetAnchoredPosition(activeTooltips[0], anchoredPositions[1]);
                SetAnchoredPosition(activeTooltips[1], anchoredPositions[2]);
                SetAnchoredPosition(activeTooltips[2], anchoredPositions[4]);
                break;
            case 4:
                SetAnchoredPosition(activeTooltips[0], anchoredPositions[0]);
                SetAnchoredPosition(activeTooltips[1], anchoredPositions[1]);
                SetAnchoredPosition(activeTooltips[2], anchoredPositions[3]);
                SetAnchoredPosition(activeTooltips[3], anchoredPositions[4]);
                break;
            case 5:
                SetAnchoredPosition(activeTooltips[0], anchoredPositions[0]);
                SetAnchoredPosition(activeTooltips[1], anchoredPositions[1]);
                SetAnchoredPosition(activeTooltips[2], anchoredPositions[2]);
                SetAnchoredPosition(activeTooltips[3], anchoredPositions[3]);
                SetAnchoredPosition(activeTooltips[4], anchoredPositions[4]);
                break;
        }
    }

    private void SetAnchoredPosition(TooltipController tooltipController, Vector2 position)
    {
        tooltipController.rectTransform.anchoredPosition = position;
    }
}
