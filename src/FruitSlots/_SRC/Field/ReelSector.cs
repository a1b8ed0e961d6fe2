/*
 * ReelSectorData holds the inspector-set visuals for one fruit type. ReelSector is one cell of the
 * field. Initialize gives it a type and rate, picks the matching data entry and applies sprites,
 * materials, ray colour and the lucky text. AddPlayer and RemovePlayer keep a sorted list of
 * betting player ids, which are shown as icons. PlayLight, PlayIdleLight and PlayWinEffect run its
 * animations, and ResetThis clears the win look; Reels calls all of these.
 */
using System.Collections.Generic;
using System.Linq;
using SolreTec.Common.GameComponents.Colors;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.Games.Common.Tools;
using ZalmeNo.Tools.Anims;
using ZalmeNo.Tools.Anims.VFX;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FruitSlots._SRC.Field
{
    [System.Serializable]
    public class ReelSectorData
    {
        [SerializeField] private EFruitsType _type; 
        [SerializeField] private Material _material; 
        [SerializeField] private Sprite _symbol; 
        [SerializeField] private Sprite _backSprite; 
        [SerializeField] private Sprite _backGlowSprite; 
        [SerializeField] private Material _backGlowMaterial; 
        [SerializeField] private Color _raysColor; 
        
        public EFruitsType Type => _type; 
        public Material Material => _material; 
        public Sprite Symbol => _symbol; 
        public Sprite BackSprite => _backSprite; 
        public Sprite BackGlowSprite => _backGlowSprite; 
        public Material BackGlowMaterial => _backGlowMaterial; 
        public Color RaysColor => _raysColor; 
    }
    
    public class ReelSector : MonoBehaviourLight
    {
        [SerializeField] private Image[] _playerPlaces;
        [SerializeField] private PlayerColorSpriteCollection _playerBetIcons;

        [SerializeField] private AxAnim _animLight;
        [SerializeField] private AxAnim _animIdleLight;
        [SerializeField] private AxAnim _animWinIdle;
        
        [SerializeField] private ParticleSystem _winEffect;
        [SerializeField] private Image _back;
        [SerializeField] private Image _backGlow;
        [SerializeField] private Image _symbolIcon;
        [SerializeField] private TMP_Text _hardRate;
        [SerializeField] private TMP_Text _luckyText;

        [SerializeField] private ParticleSystem[] _rays;

        [SerializeField] private ReelSectorData[] _reelSectorsData;


        [SerializeField] private ColorModule _colorModuleIdleAnim;
        [SerializeField] private Color _idleColorStart;

        public EFruitsType CurrentType { get; private set; }
        
        /// <summary>
        /// Player ids with a bet on this sector, held without duplicates; RefreshPlayers sorts it.
        /// </summary>
        private readonly List<int> _activePlayers = new List<int>();

        public void Initialize(EFruitsType type, int rate)
        {
            CurrentType = type;

            // Rates of 0 or 1 hide the multiplier and keep the icon at full size; 3 shows "x3"
            // with the icon at 85% scale.
            var hasRate = rate > 1;
            _symbolIcon.transform.localScale = hasRate ? Vector3.one * 0.85f : Vector3.one;
            
            _hardRate.text = $"x{rate}";
            _hardRate.gameObject.SetActive(hasRate);

            // First throws InvalidOperationException when no entry in _reelSectorsData has this
            // type, so every type in use must be configured.
            var data = _reelSectorsData.First(r => r.Type == type);
            
            _backGlow.sprite = data.BackGlowSprite;
            _back.material = data.Material;
            _back.sprite = data.BackSprite;
            _symbolIcon.sprite = data.Symbol;
            
            // A null glow material leaves whatever material the glow image already had.
            if (data.BackGlowMaterial != null)
                _backGlow.material = data.BackGlowMaterial;
            
            foreach (var r in _rays)
            {
                // main is a struct module that passes writes through to its particle system, so
                // setting startColor on this copy still recolours the rays.
                var m = r.main;
                m.startColor = data.RaysColor;
            }
            
            // Lucky sectors show the text in place of the symbol icon.
            EnableLuckyText(type == EFruitsType.LuckyBlue || type == EFruitsType.LuckyPurple);
        }
        
        void EnableLuckyText(bool isLucky)
        {
            _symbolIcon.gameObject.SetActive(!isLucky);
            _luckyText.gameObject.SetActive(isLucky);
        }

        public void AddPlayer(int id)
        {
            if (!_activePlayers.Contains(id))
            {
                _activePlayers.Add(id);
            }
            RefreshPlayers();
        }
        
        public void RemovePlayer(int id)
        {
            _activePlayers.Remove(id);

            // RefreshPlayers only turns places on, so all places are turned off first and the
            // remaining players are filled back in from place 0.
            foreach (var r in _playerPlaces)
            {
                r.enabled = false;
            }
            
            RefreshPlayers();
        }

        public void ResetThis()
        {
            _winEffect.gameObject.SetActive(false);
            _animWinIdle.Stop();
        }
        
        public void PlayLight()
        {
            _animLight.Play();
        }

        public void PlayIdleLight(float timeOpen = 0.6f, float timeClose = 1.4f)
        {
            _colorModuleIdleAnim.SetColor(timeOpen,Color.white, EEasingType.Linear);
            _colorModuleIdleAnim.SetColor(timeClose, _idleColorStart, EEasingType.Linear, false);
        }

        public void PlayWinEffect()
        {
            Model.EventManager.Invoke("OnSoundManagerPlay", "win");
            _winEffect.gameObject.SetActive(true);
            _animWinIdle.Play();
        }

        /// <summary>
        /// Sorting by id keeps icon order stable. Players 3 and 1 give place 0 sprite 0 and place 1
        /// sprite 2, since ids start at 1 and sprites at 0. There must be no more players than
        /// places.
        /// </summary>
        void RefreshPlayers()
        {
            _activePlayers.Sort();
            
            for (int i = 0; i < _activePlayers.Count; i++)
            {
                _playerPlaces[i].enabled = true;
                _playerPlaces[i].sprite = _playerBetIcons.GetSprite(_activePlayers[i] - 1);
            }
        }
        
    }
}
