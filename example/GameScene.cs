// The scene "GAME_FruitsSlot" as the scene file would hold it, built in code: the objects, their components
// and their serialized fields, set the way the engine sets them when it loads the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using FruitSlots._SRC.Field;
using FruitSlots._SRC.FSM_Fruit;
using FruitSlots._SRC.FSM_PlayerFruit;
using FruitSlots._SRC.MainMenu;
using SolreTec.Common.GameComponents.Colors;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZalmeNo.Tools.Anims;
using ZalmeNo.Tools.Anims.VFX;

namespace FruitSlots.Example
{
    /// <summary>
    /// Builds the scene's objects in code and keeps references to the built components. Each list
    /// is filled in build order, so StatusTexts[k] belongs to Players[k], which is player k + 1.
    /// </summary>
    public class GameScene
    {
        public const string Name = "GAME_FruitsSlot";

        public FruitSlotMain Game;
        public GameObject DisconnectMessage;
        public readonly List<FruitsPlayerMain> Players = new List<FruitsPlayerMain>();
        public readonly List<TMP_Text> StatusTexts = new List<TMP_Text>();
        public readonly List<TooltipController> Tooltips = new List<TooltipController>();
        public readonly List<TMP_Text> TooltipTexts = new List<TMP_Text>();
        /// <summary>
        /// Sectors in build order; the index is the sector's position around the wheel, clockwise
        /// from the top.
        /// </summary>
        public readonly List<ReelSector> Sectors = new List<ReelSector>();
        public ReelsLuckyStarPool ReelStars;

        /// <summary>The scene last built.</summary>
        public static GameScene Current { get; private set; }

        /// <summary>
        /// Builds a fresh scene and makes it Current. The players argument gives places 1 to
        /// players, and zero or fewer builds none. Reels and tooltips are built first, since every
        /// player receives the tooltip array.
        /// </summary>
        public static void Build(int players)
        {
            var scene = Current = new GameScene();
            var game = new GameObject("Game");
            scene.Game = game.AddComponent<FruitSlotMain>();
            game.AddComponent<ZalmeNo.Loader.Loader>();

            var disconnect = Add<DisconnectMessage>("DisconnectMessage");
            scene.DisconnectMessage = new GameObject("Message");
            scene.DisconnectMessage.transform.SetParent(disconnect.transform);
            // _message gets the child object, the one SetDisconnect shows and hides.
            Set(disconnect, ("_message", scene.DisconnectMessage));

            scene.BuildReels();
            var tooltips = scene.BuildTooltips();
            for (var i = 1; i <= players; i++)
            {
                var player = Add<FruitsPlayerMain>($"Player{i}");
                var status = Add<TMP_Text>("Status", player.transform);
                Set(player.gameObject.AddComponent<FruitPlayerStatusView>(), ("_statusText", status));
                var target = new GameObject("WinTarget").transform;
                target.SetParent(player.transform);
                // Win targets sit in a row 4 units apart below the wheel: Player1 at x -8, Player5
                // at x 8, all at y -6.
                target.position = new Vector3(-8 + 4 * (i - 1), -6);
                // _index counts from 1, matching the place number; all players share the one
                // tooltip array.
                Set(player, ("_index", i), ("winTarget", target), ("tooltipControllers", tooltips));
                scene.Players.Add(player);
                scene.StatusTexts.Add(status);
            }
        }

        private void BuildReels()
        {
            var reels = Add<Reels>("Reels");
            var playerIcons = new PlayerColorSpriteCollection();
            // One bet icon sprite per place, BetIconP1 to BetIconP5, shared by every sector.
            Set(playerIcons, ("_sprites", Enumerable.Range(1, 5).Select(p => new Sprite($"BetIconP{p}")).ToArray()));
            for (var i = 0; i < 24; i++)
            {
                var sector = Add<ReelSector>($"Sector{i}", reels.transform);
                // Angles step by 15 degrees. Using sine for x and cosine for y puts Sector0 at the
                // top (0, 5) and Sector6 at the right (5, 0), so indices run clockwise on a radius
                // of 5.
                var angle = 2 * Math.PI * i / 24;
                sector.transform.position = new Vector3(5 * (float)Math.Sin(angle), 5 * (float)Math.Cos(angle));
                var idle = Add<ColorModule>("IdleColor", sector.transform);
                Set(idle, ("_image", Add<Image>("IdleGlow", sector.transform)));
                // Each sector gets five hidden place images, one per place, and its own data entry
                // for every EFruitsType value, lucky types included.
                Set(sector,
                    ("_playerPlaces", Enumerable.Range(1, 5).Select(p => Disabled(Add<Image>($"Place{p}", sector.transform))).ToArray()),
                    ("_playerBetIcons", playerIcons),
                    ("_animLight", Add<AxAnim>("Light", sector.transform)),
                    ("_animIdleLight", Add<AxAnim>("IdleLight", sector.transform)),
                    ("_animWinIdle", Add<AxAnim>("WinIdle", sector.transform)),
                    ("_winEffect", Add<ParticleSystem>("WinEffect", sector.transform, false)),
                    ("_back", Add<Image>("Back", sector.transform)),
                    ("_backGlow", Add<Image>("BackGlow", sector.transform)),
                    ("_symbolIcon", Add<Image>("Symbol", sector.transform)),
                    ("_hardRate", Add<TMP_Text>("HardRate", sector.transform)),
                    ("_luckyText", Add<TMP_Text>("LuckyText", sector.transform)),
                    ("_rays", new[] { Add<ParticleSystem>("Rays", sector.transform) }),
                    ("_reelSectorsData", Enum.GetValues<EFruitsType>().Select(SectorData).ToArray()),
                    ("_colorModuleIdleAnim", idle),
                    ("_idleColorStart", new Color(1, 1, 1, 0.3f)));
                Sectors.Add(sector);
            }
            // The reels keep their own star pool; each tooltip gets another one from StarPool.
            ReelStars = StarPool(reels.transform);
            // _sectors is copied from Sectors after the loop, so it holds all 24 in clockwise
            // order.
            Set(reels, ("_stopThreshold", 6), ("_sectors", Sectors.ToArray()), ("_reelsConfig", new ReelsConfig()), ("_stars", ReelStars));
        }

        /// <summary>
        /// Creates a new instance per call, so no two sectors share a ReelSectorData. Asset names
        /// come from the type: Cherry gives CherryMaterial, Cherry, CherryBack and CherryGlow.
        /// </summary>
        private static ReelSectorData SectorData(EFruitsType type)
        {
            var data = new ReelSectorData();
            Set(data, ("_type", type), ("_material", new Material($"{type}Material")), ("_symbol", new Sprite($"{type}")),
                ("_backSprite", new Sprite($"{type}Back")), ("_backGlowSprite", new Sprite($"{type}Glow")), ("_raysColor", new Color(1, 0.8f, 0.2f)));
            return data;
        }

        /// <summary>
        /// Builds five tooltips, hidden at start, in a row at y 300 with x at -400, -200, 0, 200
        /// and 400. The manager records each anchored position in the same order as betTooltips.
        /// </summary>
        private TooltipController[] BuildTooltips()
        {
            var manager = Add<WinTooltipsManager>("WinTooltips");
            for (var i = 0; i < 5; i++)
            {
                var tooltip = Add<TooltipController>($"Tooltip{i + 1}", manager.transform, false);
                tooltip.rectTransform = tooltip.transform;
                tooltip.transform.anchoredPosition = new Vector2(-400 + 200 * i, 300);
                var text = Add<TMP_Text>("Formula", tooltip.transform);
                // Both scale curves start and end at 1 and peak halfway, at 1.3 and 1.1; the
                // gradient runs from white to gold.
                Set(tooltip, ("time", 1.5f), ("starDelay", 0.5f), ("blackForeground", Add<Image>("Dark", tooltip.transform)),
                    ("formulaText", text), ("startPoint", new GameObject("StarStart").transform),
                    ("scaleCurve", new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 1.3f), new Keyframe(1, 1))),
                    ("scaleCurveLight", new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 1.1f), new Keyframe(1, 1))),
                    ("gradient", new Gradient { colorKeys = new[] { new GradientColorKey(Color.white, 0), new GradientColorKey(new Color(1, 0.85f, 0.2f), 1) } }),
                    ("lights", Enumerable.Range(0, 8).Select(l => Add<Image>($"Light{l}", tooltip.transform)).ToArray()),
                    ("blackTextColor", new Color(0.1f, 0.1f, 0.1f)),
                    ("lightsSprites", Enumerable.Range(0, 4).Select(l => new Sprite($"TooltipLight{l}")).ToArray()),
                    ("lightImage", Add<Image>("LightImage", tooltip.transform)),
                    ("_starPool", StarPool(tooltip.transform)));
                Tooltips.Add(tooltip);
                TooltipTexts.Add(text);
            }
            // Positions are read after the loop, so they are the ones just set above.
            Set(manager, ("betTooltips", Tooltips.ToArray()), ("anchoredPositions", Tooltips.Select(t => t.transform.anchoredPosition).ToArray()));
            // Returns an array separate from the manager's betTooltips but holding the same
            // tooltips.
            return Tooltips.ToArray();
        }

        /// <summary>A pool of lucky stars and its prefab, which stays inactive as an asset does.</summary>
        private static ReelsLuckyStarPool StarPool(Transform parent)
        {
            // A new prefab with no parent is made on each call, so each pool owns its own.
            var prefab = Add<ReelsLuckyStar>("LuckyStar", null, false);
            Set(prefab, ("_circleImage", Add<Image>("Circle", prefab.transform)), ("_trailRenderer", Add<TrailRenderer>("Trail", prefab.transform)),
                ("_animCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1))));
            var pool = Add<ReelsLuckyStarPool>("LuckyStars", parent);
            pool.prefab = prefab;
            pool.sizeStart = 3;
            pool.parent = pool.transform;
            return pool;
        }

        /// <summary>
        /// The active flag is applied before the component is added, and a null parent leaves the
        /// object at the root.
        /// </summary>
        private static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            go.SetActive(active);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Hides the image but leaves its object active.
        /// </summary>
        private static Image Disabled(Image image)
        {
            image.enabled = false;
            return image;
        }

        /// <summary>
        /// Field names must match the target's serialized field names, private ones included; pairs
        /// are set in the order given.
        /// </summary>
        private static void Set(object target, params (string field, object value)[] fields)
        {
            foreach (var (field, value) in fields)
                EngineHost.SetField(target, field, value);
        }
    }
}
