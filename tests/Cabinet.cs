/*
 * Starts the whole game for a test and drives it by stepping EngineHost in fixed 0.05 s frames.
 * The constructor calls Program.Start with the given settings, then steps until the game FSM and
 * the last player's FSM both read "Ready" and player 1 has a positive balance. Run and Until
 * advance simulated time. Press and Bet turn inputs into presses, each followed by a quarter
 * second of frames. The other members read the shared static Settings model and FSM, and the
 * scene. Test parallelisation is turned off for the assembly, so only one cabinet steps these
 * statics at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FruitSlots.Example;
using FruitSlots.LocalServer;
using SolreTec;
using SolreTec.Common.Device;
using UnityEngine;
using Xunit;
using ZalmeNo.Base;
using ZalmeNo.Internal.Proto.QuadaNia;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FruitSlots.Tests
{
    /// <summary>The game as the start joins it (scene, local server, game client), stepped with a fixed delta.</summary>
    public sealed class Cabinet
    {
        /// <summary>
        /// The length of every simulated frame; Run, Until and Press all step by it.
        /// </summary>
        public const float Dt = 0.05f;
        /// <summary>
        /// Tests call Handle and Balance on it directly, so they can act or read state without
        /// going through the game client.
        /// </summary>
        public readonly FruitSlotServer Server;

        /// <summary>
        /// With the defaults this is two players and 10000 start credit. Player(players) checks the
        /// last player, since Player is 1-based.
        /// </summary>
        public Cabinet(int players = 2, int seed = 1, float countdown = 3, long credit = 10000, int maxDoubles = 5)
        {
            Server = Program.Start(players, new FruitSlotServerSettings { Seed = seed, Countdown = countdown, StartCredit = credit, MaxDoubles = maxDoubles });
            Until(() => Settings.Fsm.Current == "Ready" && Player(players) == "Ready" && Balance(1) > 0);
        }

        /// <summary>
        /// Time counts up in Dt from 0 while it stays below seconds, so a zero or negative duration
        /// steps nothing.
        /// </summary>
        public void Run(float seconds)
        {
            for (var t = 0f; t < seconds; t += Dt) EngineHost.Step(Dt);
        }

        /// <summary>
        /// The condition is checked before each step, so one that already holds costs no frames.
        /// The limit is simulated time: with the default of 60 and Dt 0.05, it gives about 1200
        /// steps.
        /// </summary>
        public void Until(Func<bool> done, float seconds = 60)
        {
            for (var t = 0f; !done(); t += Dt)
            {
                // The assert comes before stepping, so hitting the limit fails the test with
                // "timed out" instead of looping forever.
                Assert.True(t < seconds, "timed out");
                EngineHost.Step(Dt);
            }
        }

        public GameScene Scene => GameScene.Current;
        public ZalmeNo.Model.GameModel Model => Settings.Model;
        public string Game => Settings.Fsm.Current;
        /// <summary>
        /// The index is 1-based: Player(1) reads Scene.Players[0].
        /// </summary>
        public string Player(int index) => Scene.Players[index - 1].Fsm.Current;
        /// <summary>
        /// Reads the per-player model key built by CommonUtils.Field. A missing value, or one of
        /// another type, gives default(T).
        /// </summary>
        public T Field<T>(int index, string name) => Settings.Model.Get<T>(CommonUtils.Field(index, name));
        /// <summary>
        /// A missing balance reads 0, since GetLong converts null as 0L.
        /// </summary>
        public long Balance(int index) => Settings.Model.GetLong(CommonUtils.Field(index, "BalanceReal"));
        public PFruitSlotState State => Settings.Model.Get<PFruitSlotState>("State");

        /// <summary>
        /// The quarter second of frames after each press lets the game react before the next input.
        /// </summary>
        public void Press(int player, ECustomInputCode key)
        {
            Program.Press(player, key);
            Run(0.25f);
        }

        /// <summary>Adds one unit on each fruit (0..7) given, moving right from the first fruit, then waits for the bet to be placed.</summary>
        public void Bet(int player, params int[] fruits)
        {
            // at persists across fruits, so fruits must come in ascending order. For Bet(1, 0, 3),
            // A is pressed at fruit 0, then three right moves, then A again. A fruit lower than
            // the current position gets no moves and is pressed where the cursor already is.
            var at = 0;
            foreach (var fruit in fruits)
            {
                for (; at < fruit; at++) Press(player, ECustomInputCode.VerticalRMove);
                Press(player, ECustomInputCode.ButtonA);
            }
        }

        /// <summary>The client sectors where the wheel shows its win effect.</summary>
        public List<int> WinningSectors() => Scene.Sectors.Where(s => s.GetComponentsInChildren<ParticleSystem>().Any(p => p.name == "WinEffect")).Select(s => Scene.Sectors.IndexOf(s)).ToList();
    }
}
