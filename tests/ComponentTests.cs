/*
 * Exercises single scene components apart from the game flow. Most tests build bare GameObjects,
 * fill private serialized fields by name with EngineHost.SetField, call the component once, and
 * compare the texts, sprites or activity it leaves. The last three first build a Cabinet, so that
 * Settings.Model and the scene's pool and tooltips exist.
 */
using System.Linq;
using FruitSlots._SRC.Field;
using FruitSlots._SRC.FSM_PlayerFruit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalmeNo.Base;

namespace FruitSlots.Tests
{
    /// <summary>The scene's components that no FSM drives, doing their work on the engine the game runs on.</summary>
    public class ComponentTests
    {
        /// <summary>
        /// The object is switched off before the component is added. The test can then fill fields
        /// first and switch the object on itself, as ImageOnOffBind does.
        /// </summary>
        private static T Inactive<T>(out GameObject go) where T : Component
        {
            go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        [Fact]
        public void DigitalTextDrawsItsBackDigitsWithTheSeparator()
        {
            var digital = new GameObject("Digital").AddComponent<DigitalText>();
            var (front, back) = (new GameObject("Front").AddComponent<TMP_Text>(), new GameObject("Back").AddComponent<TMP_Text>());
            EngineHost.SetField(digital, "_text", front);
            EngineHost.SetField(digital, "_textBack", back);
            EngineHost.SetField(digital, "_minDigits", 6);
            // The back text is expected to show the digits as 8 while keeping the separator.
            // "1234,5678" keeps its comma and all eight digits.
            digital.SetText("12.50");
            Assert.Equal(("12.50", "88.888"), (front.text, back.text));
            digital.SetText("1234,5678");
            Assert.Equal("8888,8888", back.text);
        }

        [Fact]
        public void JackpotControllerShowsItselfWithTheValue()
        {
            var jackpot = Inactive<JackpotController>(out var go);
            var (value, name) = (new GameObject("Value").AddComponent<TMP_Text>(), new GameObject("Name").AddComponent<TMP_Text>());
            EngineHost.SetField(jackpot, "jackpotText", value);
            EngineHost.SetField(jackpot, "jackpotName", name);
            // The component starts inactive; SetValue is expected to activate it. 123456 is
            // expected to read as hundredths, giving "1234.56".
            jackpot.SetValue("Grand", 123456UL);
            Assert.Equal((true, "Grand", "1234.56"), (go.activeSelf, name.text, value.text));
        }

        [Fact]
        public void ImageOnOffBindFollowsItsModelField()
        {
            // The cabinet is built only so that Settings.Model exists for the bind to read and to
            // listen on.
            new Cabinet();
            var bind = Inactive<UIImageOnOffBind>(out var go);
            var image = go.AddComponent<Image>();
            var (on, off) = (new Sprite("On"), new Sprite("Off"));
            EngineHost.SetField(bind, "_field", "Sound");
            EngineHost.SetField(bind, "_default", true);
            EngineHost.SetField(bind, "_on", on);
            EngineHost.SetField(bind, "_off", off);
            go.SetActive(true);
            // One frame after activation, the bind is expected to show the on sprite.
            EngineHost.Step(Cabinet.Dt);
            Assert.Same(on, image.sprite);
            // Set raises "OnSoundChanged" synchronously when the value differs, so the sprite must
            // change with no further frame.
            Settings.Model.Set("Sound", false);
            Assert.Same(off, image.sprite);
        }

        [Fact]
        public void ObjectPoolClonesItsPrefabAndReusesFreeItems()
        {
            var cabinet = new Cabinet();
            var pool = cabinet.Scene.ReelStars;
            // The pool starts with three items, none of them active.
            Assert.Equal(3, pool.GetListAll().Count);
            Assert.Equal(0, pool.CountActive());
            var star = pool.GetItem();
            Assert.NotSame(pool.prefab, star);
            Assert.Same(pool.transform, star.transform.parent);
            // Deactivating a clone must leave the prefab's Image enabled; this shows the item is a
            // copy.
            star.ChangeActive(false);
            Assert.False(star.GetComponentsInChildren<Image>(true).Single().enabled);
            Assert.True(pool.prefab.GetComponentsInChildren<Image>(true).Single().enabled);
            // Three free items are reused, including the deactivated star, then two clones are
            // added: five items, all five active.
            for (var i = 0; i < 4; i++) pool.GetItem();
            Assert.Equal((5, 5), (pool.GetListAll().Count, pool.CountActive()));
            // Only the active count is checked after the reset, not the item count.
            pool.ResetPool();
            Assert.Equal(0, pool.CountActive());
        }

        [Fact]
        public void WinTooltipsManagerPlacesTheActiveTooltips()
        {
            var cabinet = new Cabinet(players: 2);
            var positions = cabinet.Scene.Tooltips.Select(t => t.rectTransform.anchoredPosition.x).ToArray();
            Assert.Equal(new[] { -200f, 400f, -400f + 400f, 200f, 400f }, positions);
            // With two players, only the first two of the five tooltips are expected active.
            Assert.Equal(new[] { true, true, false, false, false }, cabinet.Scene.Tooltips.Select(t => t.gameObject.activeSelf));
        }
    }
}
