// The start: does the host's part, as Unity would. It registers the scene, gives the local server to the game
// client, runs frames in real time, feeds the commands read from standard input and prints what a screen shows.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using FruitSlots._SRC.Data;
using FruitSlots._SRC.FSM_PlayerFruit;
using FruitSlots.LocalServer;
using SolreTec;
using SolreTec.Common.Device;
using SolreTec.Common.Internal.Client;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZalmeNo.Base;
using ZalmeNo.Tools.Anims;

namespace FruitSlots.Example
{
    /// <summary>
    /// Runs the game in real time from the console: it starts it, steps frames, applies commands
    /// read from standard input and prints each FSM state change.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Shown once at start and again after any command that is not recognised.
        /// </summary>
        private const string Usage = "commands: press P A|L|R, space, wait SECONDS, show, disconnect, quit";

        public static int Main(string[] args)
        {
            // Without the flag there are five stations; a value that is not a number makes
            // int.Parse throw before anything starts.
            var players = int.Parse(Option(args, "--players") ?? "5");
            if (players < 1 || players > 5)
            {
                Console.Error.WriteLine("--players: the cabinet has one to five stations");
                return 1;
            }
            // Without --seed the server keeps the seed its settings give it by default, so runs
            // differ.
            var seed = Option(args, "--seed");
            var settings = new FruitSlotServerSettings();
            if (seed != null) settings.Seed = int.Parse(seed);
            Start(players, settings);
            Console.WriteLine($"Fruit Slots: {players} players. {Usage}");

            // Standard input is read on a background thread so that frames keep running while
            // ReadLine blocks; CompleteAdding marks the end of input so the loop can finish.
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                for (var line = Console.ReadLine(); line != null; line = Console.ReadLine()) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            var clock = Stopwatch.StartNew();
            var frameStart = 0.0;
            var waitUntil = 0.0;
            // Index 0 holds the game FSM's last state and indices 1 to players hold each
            // station's, all starting as null.
            var states = new string[players + 1];
            while (true)
            {
                // Each frame is stepped by the real time since the previous one, so game time
                // follows the wall clock. For example, a 17 ms pass gives Step 0.017.
                Thread.Sleep(15);
                var now = clock.Elapsed.TotalSeconds;
                EngineHost.Step((float)(now - frameStart));
                frameStart = now;
                PrintChanges(states);
                // While a wait is running, frames still step but no command is taken.
                if (now < waitUntil || !lines.TryTake(out var line))
                {
                    // Ends only when input is over and no wait is pending, so a final "wait 30"
                    // still runs 30 more seconds.
                    if (lines.IsCompleted && now >= waitUntil) return 0;
                    continue;
                }
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") return 0;
                // The invariant culture makes "2.5" mean two and a half seconds in any locale. A
                // malformed wait goes to Command, which rejects it. After a press, the next
                // command waits 0.25 s so the game can react.
                if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                    waitUntil = now + seconds;
                else if (!Command(words)) Console.WriteLine($"? {line} ({Usage})");
                else if (words[0] == "press") waitUntil = now + 0.25;
            }
        }

        /// <summary>Gives a local server to the game client, registers the scene and loads it.</summary>
        public static FruitSlotServer Start(int players, FruitSlotServerSettings settings)
        {
            // The server reads game time as its clock and sends pushes through GameClient.Push,
            // which posts them to the main thread.
            var server = new FruitSlotServer(settings, () => Time.time, GameClient.Instance.Push);
            // Server is set before Connected, because Connected reads false while no server is
            // given.
            GameClient.Instance.Server = server.Handle;
            GameClient.Instance.Connected = true;
            // The scene has to be registered before it is loaded by name.
            EngineHost.RegisterScene(GameScene.Name, () => GameScene.Build(players));
            SceneManager.LoadScene(GameScene.Name);
            return server;
        }

        /// <summary>Presses and releases a player's button or joystick direction.</summary>
        public static void Press(int player, ECustomInputCode key)
        {
            // Press and release are raised back to back. CheckScroll acts only on the release,
            // when value is false.
            Settings.Model.EventManager.Invoke("OnDeviceEvent", player, key, true);
            Settings.Model.EventManager.Invoke("OnDeviceEvent", player, key, false);
        }

        private static bool Command(string[] words)
        {
            switch (words[0])
            {
                // Length 1 together with Contains accepts exactly A, L or R. The player number is
                // not checked against the station count; a station forwards the event only when
                // the number equals its Index.
                case "press" when words.Length == 3 && int.TryParse(words[1], out var player) && "ALR".Contains(words[2]) && words[2].Length == 1:
                    Press(player, words[2] == "A" ? ECustomInputCode.ButtonA : words[2] == "L" ? ECustomInputCode.VerticalLMove : ECustomInputCode.VerticalRMove);
                    return true;
                case "space":
                    EngineHost.Press(KeyCode.Space);
                    return true;
                case "show":
                    Console.Write(Show());
                    return true;
                case "disconnect":
                    // Toggles the connection. Only the switch to false raises "OnDisconnect", and
                    // reconnecting raises nothing.
                    GameClient.Instance.Connected = !GameClient.Instance.Connected;
                    Console.WriteLine(GameClient.Instance.Connected ? "connected" : "disconnected");
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Prints each FSM whose state name differs from the one last seen, then records the new
        /// name. A missing state prints as "-".
        /// </summary>
        private static void PrintChanges(string[] states)
        {
            var scene = GameScene.Current;
            // The game FSM comes first, then the players in scene order. The loop stops at the
            // shorter of the two arrays.
            var current = new[] { Settings.Fsm?.Current }.Concat(scene.Players.Select(p => p.Fsm?.Current)).ToArray();
            for (var i = 0; i < current.Length && i < states.Length; i++)
            {
                if (current[i] == states[i]) continue;
                Console.WriteLine($"{(i == 0 ? "game" : $"player {i}")}: {states[i] ?? "-"} -> {current[i] ?? "-"}");
                states[i] = current[i];
            }
        }

        /// <summary>What the screen shows: the game, each player's station and tooltip, and the reels.</summary>
        public static string Show()
        {
            var scene = GameScene.Current;
            var model = Settings.Model;
            var text = $"game: {Settings.Fsm.Current}, status {model.Get("GameStatus", EFruitGameStatus.Unknown)}{(scene.DisconnectMessage.activeSelf ? ", disconnect message shown" : "")}\n";
            foreach (var player in scene.Players)
            {
                string Field(string name) => CommonUtils.Field(player.Index, name);
                var error = model.GetBool(Field("ShowError")) ? $", error \"{model.Get<string>(Field("Error"))}\"" : "";
                text += $"player {player.Index}: {player.Fsm.Current}, status {scene.StatusTexts[player.Index - 1].text}, " +
                        $"balance {GameUtils.FormatValue(model.GetLong(Field("BalanceReal")))} (offset {GameUtils.FormatValue(model.GetLong(Field("BalanceOffset")))}), " +
                        $"win {GameUtils.FormatValue(model.GetLong(Field("Win")))}, selected {model.Get(Field("SelectSector"), 0)}, " +
                        $"tooltip \"{scene.TooltipTexts[player.Index - 1].text}\"{error}\n";
            }
            // The lit sector is the one whose "Light" animation started most recently among those
            // playing. First throws if a sector has no child named "Light".
            var lit = scene.Sectors.Where(s => s.GetComponentsInChildren<AxAnim>().First(a => a.name == "Light").IsPlaying)
                .OrderByDescending(s => s.GetComponentsInChildren<AxAnim>().First(a => a.name == "Light").LastPlayTime).FirstOrDefault();
            // A winning sector is one with a child particle system named "WinEffect"; the list
            // gives the indices of those sectors.
            var winning = scene.Sectors.Where(s => s.GetComponentsInChildren<ParticleSystem>().Any(p => p.name == "WinEffect")).Select(s => scene.Sectors.IndexOf(s));
            // Lists the sprite names of the enabled "Place" images under each sector and drops
            // sectors with none. For example, "3 Cherry [a b]".
            var bets = scene.Sectors.Select((s, i) => (i, icons: s.GetComponentsInChildren<Image>().Where(m => m.name.StartsWith("Place") && m.enabled).Select(m => m.sprite.name).ToList()))
                .Where(b => b.icons.Count > 0).Select(b => $"{b.i} {scene.Sectors[b.i].CurrentType} [{string.Join(" ", b.icons)}]");
            text += $"reels: lit {(lit == null ? "-" : scene.Sectors.IndexOf(lit))}, winning [{string.Join(" ", winning)}], idle {(model.GetBool("FieldIdleActive") ? "on" : "off")}\n";
            text += $"bets: {string.Join(", ", bets)}\n";
            return text;
        }

        /// <summary>
        /// Takes the value after the first occurrence of the flag. Returns null if the flag is
        /// missing or is the last argument.
        /// </summary>
        private static string Option(string[] args, string name)
        {
            var at = Array.IndexOf(args, name);
            return at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
        }
    }
}
