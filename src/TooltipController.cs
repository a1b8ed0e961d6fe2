/*
 * Drives one bet's win tooltip, selected by Index. It listens to that index's PlayerStatus and
 * RiskGameActive fields and its ShowTooltip event, and turns them into text, a fading dark overlay
 * and animations. Status and risk-game changes pick a message and an overlay through ChangeState
 * and OnRiskGameActive, and a running risk game blocks status changes. A ShowTooltip with a win
 * writes the bet formula and runs a Path animation. That animation scales and recolours the text,
 * flickers a light sprite and, partway through, flies three stars to the target set in Initialize.
 * Path is shared by the win and pulse animations.
 */
using System;
using System.Collections;
using FruitSlots._SRC.Data;
using FruitSlots._SRC.Field;
using SolreTec;
using SolreTec.Common.Tools.Indexing;
using ZalmeNo.Extensions;
using ZalmeNo.Model;
using ZalmeNo.Path;
using ZalmeNo.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Text = ZalmeNo.Text.Text;

public class TooltipController : AIndexedBinder
{
    private readonly Color _colorA = new Color(1, 1, 1, 1);
    private readonly Color _colorB = new Color(1, 1, 1, 0);
    public RectTransform rectTransform;

    [SerializeField]
    private float time;
    
    [SerializeField]
    private float starDelay;

    [SerializeField]
    private Image blackForeground;

    [SerializeField]
    private TMP_Text formulaText;

    [SerializeField]
    private RectTransform startPoint;

    [SerializeField]
    private AnimationCurve scaleCurve;
    
    [SerializeField]
    private AnimationCurve scaleCurveLight;

    [SerializeField]
    private Gradient gradient;

    [SerializeField]
    private Image[] lights;

    /// <summary>
    /// Text colour used with the dark overlay in the Ready state.
    /// </summary>
    [SerializeField]
    private Color blackTextColor;

    /// <summary>
    /// Only indices 2 and 3 are read, so at least four sprites are needed; index 3 is the idle
    /// sprite set by OffLights.
    /// </summary>
    [SerializeField]
    private Sprite[] lightsSprites;

    [SerializeField]
    private Image lightImage;

    /// <summary>
    /// Source of the stars launched by PlayAnimWin; GetItem supplies one per launch.
    /// </summary>
    [SerializeField]
    private ReelsLuckyStarPool _starPool;
    
    /// <summary>
    /// Makes the star launch fire once per win animation; the final step of that animation clears
    /// it.
    /// </summary>
    private bool _isStarShoot;
    
    private int _currentIndex;
    /// <summary>
    /// Destination of the stars, set by Initialize; it must be set before a win animation passes
    /// starDelay.
    /// </summary>
    private RectTransform _targetTransform;
    
    /// <summary>
    /// Handle of the running overlay fade, kept so SetDark can stop it before starting another.
    /// </summary>
    private Coroutine _darkCoroutine;
    /// <summary>
    /// Reads this index's RiskGameActive field, false when it is absent.
    /// </summary>
    private bool RiskGame => Model.GetBool(CommonUtils.Field(Index, "RiskGameActive"), false);
    
    public void Initialize(int index, RectTransform target)
    {
        Index = index;
        _targetTransform = target;
        OffLights();
        // The object is activated before UpdateTooltips because the manager only positions
        // tooltips whose GameObject is active.
        gameObject.SetActive(true);
        GetComponentInParent<WinTooltipsManager>().UpdateTooltips();
    }

    protected override void Bind()
    {
        base.Bind();
        Model.EventManager.AddAction(CommonUtils.Field(Index, "PlayerStatus").OnChanged(), OnPlayerStatusChanged);
        Model.EventManager.AddAction(CommonUtils.Field(Index, "RiskGameActive").OnChanged(), OnRiskGameActive);
        Model.EventManager.AddAction<int, int, int, long>(CommonUtils.Event(Index, "ShowTooltip"), ShowTooltip);
        // Applies the current risk-game state at once; with no risk game this also sets the Ready
        // look.
        OnRiskGameActive();
    }

    protected override void Unbind()
    {
        base.Unbind();
        // Must remove exactly the handlers Bind added, with the same keys built from Index.
        Model.EventManager.RemoveAction(CommonUtils.Field(Index, "PlayerStatus").OnChanged(),  OnPlayerStatusChanged);
        Model.EventManager.RemoveAction(CommonUtils.Field(Index, "RiskGameActive").OnChanged(),  OnRiskGameActive);
        Model.EventManager.RemoveAction<int, int, int, long>(CommonUtils.Event(Index, "ShowTooltip"), ShowTooltip);
    }
    
    private void OffLights()
    {
        for (var i = 0; i < lights.Length; i++) lights[i].color = Color.clear;

        // Dim idle state: the light image at 10% opacity with sprite index 3.
        lightImage.color = new Color(1, 1, 1, 0.1f);
        lightImage.sprite = lightsSprites[3];
    }
    
    private void IdleLightsAnim()
    {
        var offset = Mathf.PingPong(Time.time, 0.5f) > 0.25f ? 1 : 0;
        for (var i = 0; i < lights.Length; i++) lights[i].color = i % 2 == offset ? Color.white : Color.clear;
    }
    
    private IEnumerator SpinLightsAnim()
    {
        for (int j = 0; j < lights.Length*2; j++)
        {
            for (int i = 0; i < lights.Length; i++)
                lights[i].color = i == _currentIndex ? _colorA : _colorB;
            yield return new WaitForSeconds(0.05f);
            _currentIndex--;
            if (_currentIndex < 0)
                _currentIndex = lights.Length-1;
        }
    }

    private void PlayAnim(long winValue)
    {
        var initText = formulaText.text;
        formulaText.text = initText + " " + GameUtils.FormatValue(0);
        lightImage.color = new Color(1, 1, 1, 0.5f);
        Path = CPath.Create()
            .Action(() => Model.EventManager.Invoke("OnSoundManagerLoop", "balance_count"))
            .EasingLinear(1, 0, 1,
                t =>
                {
                    var value = Mathf.PingPong(Mathf.Clamp01(t / 1) * 7, 1) > 0.5f;
                    lightImage.sprite = value ? lightsSprites[2] : lightsSprites[3];
                    var tailT = Mathf.Clamp01((t - 0.5f) / 0.5f);
                    var countedWin = (long)Mathf.Lerp(0, winValue, tailT);
                    formulaText.text = initText + " " + GameUtils.FormatValue(countedWin);
                }).Action(() => Model.EventManager.Invoke("OnSoundManagerStop", "balance_count"));
        PlayAnimWin();
    }

    private void PlayAnimWin()
    {
        lightImage.color = new Color(1, 1, 1, 0.5f);
        Path ??= CPath.Create();
        // The callback receives the eased t; the scale curve and the gradient are sampled with it
        // on each step.
        Path.EasingLinear(time, 0, 1,
            t =>
            {
                // t*7 spans 0 to 7, and PingPong with length 1 crosses 0.5 at 0.5, 1.5 and so on
                // up to 6.5, so the light sprite switches seven times between indices 2 and 3.
                var value = Mathf.PingPong(Mathf.Clamp01(t / 1) * 7, 1) > 0.5f;
                lightImage.sprite = value ? lightsSprites[2] : lightsSprites[3];
                if (t > starDelay && !_isStarShoot)
                {
                    _isStarShoot = true;
                    
                    Model.EventManager.Invoke("OnSoundManagerPlay", "balance_add");
                    // Three stars, started 0, 0.15 and 0.3 seconds after t passes starDelay.
                    for (int i = 0; i < 3; i++)
                        StartCoroutine(PlayAnimCoroutine(0.15f * i));
                }

                formulaText.transform.localScale = Vector3.one * scaleCurve.Evaluate(t);
                formulaText.color = gradient.Evaluate(t);
            }).Action(() =>
            {
                // Re-arms the star launch for the next win.
                _isStarShoot = false;
            });
    }
    
    private IEnumerator PlayAnimCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Each star flies from startPoint's world position to the target's world position at
        // launch time.
        _starPool.GetItem().Play(startPoint.position, _targetTransform.position);
    }

    private void ScaleTextLight()
    {
        Path ??= CPath.Create();
        // A pulse is added only when no Path animation is playing, so state changes during a win
        // animation get no pulse.
        if (Path.IsPlaying)
            return;
        Path.EasingLinear(0.4f, 0, 1, t =>
        {
            formulaText.transform.localScale = Vector3.one * scaleCurveLight.Evaluate(t);
        });
    }
    
    private void SetDark(bool value, bool blackText)
    {
        // Stopping the previous fade keeps two coroutines from lerping the same colours. The new
        // fade starts from whatever colours the old one reached.
        if (_darkCoroutine != null)
        {
            StopCoroutine(_darkCoroutine);
            _darkCoroutine = null;
        }

        _darkCoroutine = StartCoroutine(SetDarkCoroutine(value, blackText));
    }

    private IEnumerator SetDarkCoroutine(bool value, bool blackText)
    {
        var initColor = blackForeground.color;
        var textInitColor = formulaText.color;
        // Dark means black at 85% opacity; otherwise the overlay fades to fully transparent.
        var targetColor = value ? new Color(0, 0, 0, 0.85f) : Color.clear;
        var targetTextColor = blackText ? blackTextColor : Color.white; 
        var t = 0f;
        
        while (t <= 1)
        {
            // t grows by 3 per second, so a fade takes about a third of a second. Color.Lerp
            // clamps t, so the last frame lands exactly on the targets before the loop ends above
            // 1.
            t += Time.deltaTime * 3f;
            blackForeground.color = Color.Lerp(initColor, targetColor, t);
            formulaText.color = Color.Lerp(textInitColor, targetTextColor, t);
            yield return null;
        }
    }

    private void ShowTooltip(int betCount, int betCost, int multi, long win)
    {
        // A zero or negative win shows the no-win text and plays no animation.
        if (win <= 0)
        {
            formulaText.text = Text.Get("app.fruit_slot.no_win");
            return;
        }
        
        // A negative betCount marks a lucky win, which gets its own text. Otherwise, for example,
        // betCount 3, multi 2, betCost 10 and win 60 give 3×2×10=60, with both amounts passed
        // through FormatValue.
        formulaText.text = betCount < 0
            ?  Text.Get("app.fruit_slot.lucky")
            : $"{betCount}×{multi}×{GameUtils.FormatValue(betCost)}={GameUtils.FormatValue(win)}";
        
        PlayAnimWin();
    }

    private void OnPlayerStatusChanged()
    {
        // Falls back to Ready when the field has no value.
        var value = Model.Get(CommonUtils.Field(Index, "PlayerStatus"), EFruitPlayerStatus.Ready);
        ChangeState(value);
    }
    
    private void OnRiskGameActive()
    {
        // While a risk game runs, the tooltip is darkened with white text and shows the risk-game
        // message. When the risk game ends, the Ready look is applied whatever the current
        // PlayerStatus is.
        if (RiskGame)
        {
            OffLights();
            ScaleTextLight();
            SetDark(true, false);
            formulaText.text = Text.Get("app.fruit_slot.risk_game");
        }
        else
            ChangeState(EFruitPlayerStatus.Ready);
    }

    private void ChangeState(EFruitPlayerStatus status)
    {
        // Status changes are ignored during a risk game, so its overlay and message stay until
        // RiskGameActive clears.
        if (RiskGame)
            return;
        // Statuses other than these three leave the tooltip unchanged.
        switch (status)
        {
            // Playing: the overlay is cleared and the text turns white.
            case EFruitPlayerStatus.Play : SetDark(false, false);
                ScaleTextLight(); 
                formulaText.text = Text.Get("app.fruit_slot.playing");
                break;
            case EFruitPlayerStatus.Ready : 
                OffLights();
                ScaleTextLight();
                // Ready is the only status with the dark overlay and the dark text colour.
                SetDark(true, true);
                formulaText.text = Text.Get("app.fruit_slot.wait_bet");
                break;
            case EFruitPlayerStatus.Wait : 
                OffLights();
                ScaleTextLight();
                SetDark(false, false);
                formulaText.text = Text.Get("app.fruit_slot.wait_round");
                break;
        }
    }
}
