/*
 * Stand-in for Unity in its part as the host of the hotfix code: finds and creates the game
 * assembly's IHotfixGameStart class, calls Start, then runs frames in real time (the start's
 * Update, the engine tick, the start's LateUpdate). Between frames it takes commands from
 * standard input:
 *     click PATH        what a tap on that node does (its click handlers run)
 *     type PATH TEXT    sets the text of the InputField at PATH
 *     wait SECONDS      runs frames that long before the next command
 *     show              prints each open window and its active nodes (texts, sprites, materials, rotations)
 *     quit
 * PATH starts with the window's name, e.g. LoginView/bottom/btn_login. Logs go to standard error.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using BDFramework.GameStart;
using BDFramework.UFlux;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public class Player
    {
        public IHotfixGameStart Game { get; }

        Player(IHotfixGameStart game)
        {
            Game = game;
        }

        public static Player Boot()
        {
            var game = AssemblyLoadContext.GetLoadContext(typeof(Player).Assembly).LoadFromAssemblyName(new AssemblyName("Game"));
            var start = game.GetTypes().First(t => t.IsClass && typeof(IHotfixGameStart).IsAssignableFrom(t));
            var player = new Player((IHotfixGameStart)Activator.CreateInstance(start));
            player.Game.Start();
            return player;
        }

        public void Frame(float deltaTime)
        {
            EngineLoop.BeginFrame(deltaTime);
            Game.Update();
            EngineLoop.Tick();
            Game.LateUpdate();
        }

        /// <summary>
        /// The node at PATH in an open window, or null.
        /// </summary>
        public Transform Find(string path)
        {
            var parts = path.Split('/', 2);
            var window = Windows().FirstOrDefault(w => w.name == parts[0]);
            return window == null || parts.Length == 1 ? window : window.Find(parts[1]);
        }

        public string Click(string path)
        {
            var node = Find(path);
            if (node == null || !node.gameObject.activeInHierarchy)
            {
                return "no open node at " + path;
            }
            // Unlike Unity's event system, the tap is neither raycast nor passed up to a parent.
            // Only the handlers on exactly this node run, and they run even when the handling
            // component is disabled.
            var handlers = node.GetComponents<IPointerClickHandler>();
            foreach (var handler in handlers)
            {
                handler.OnPointerClick(new PointerEventData());
            }
            return handlers.Length > 0 ? "clicked " + path : "nothing to click at " + path;
        }

        public string Type(string path, string text)
        {
            var input = Find(path)?.GetComponent<InputField>();
            if (input == null)
            {
                return "no input field at " + path;
            }
            // Setting text on Unity's InputField also raises its value-changed event. This
            // InputField has no events, so only the stored text changes.
            input.text = text;
            return "typed into " + path;
        }

        public string Show()
        {
            var text = new StringBuilder();
            foreach (var window in Windows())
            {
                text.AppendLine("== " + window.name);
                Show(window, window.name, text);
            }
            return text.ToString();
        }

        Transform[] Windows()
        {
            var root = UIManager.Inst.Root;
            return Enumerable.Range(0, root.childCount).Select(root.GetChild)
                .SelectMany(layer => Enumerable.Range(0, layer.childCount).Select(layer.GetChild))
                .Where(w => w.gameObject.activeSelf).ToArray();
        }

        static void Show(Transform node, string path, StringBuilder text)
        {
            var line = new StringBuilder(path);
            var image = node.GetComponent<Image>();
            if (image != null)
            {
                line.Append(image.sprite != null ? " sprite=" + image.sprite.name : "");
                line.Append(image.material != null ? " material=" + image.material.name : "");
                line.Append(image.enabled ? "" : " image-off");
                line.Append(image.fillAmount < 1 ? " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "");
            }
            line.Append(node.eulerAngles.z != 0 ? " rotation=" + (node.eulerAngles.z % 360).ToString("0", CultureInfo.InvariantCulture) : "");
            var label = node.GetComponent<Text>();
            line.Append(label != null ? " text=\"" + label.text + "\"" : "");
            var input = node.GetComponent<InputField>();
            line.Append(input != null ? " input=\"" + input.text + "\"" : "");
            line.Append(node.GetComponent<IPointerClickHandler>() != null ? " [click]" : "");
            text.AppendLine(line.ToString());
            for (var i = 0; i < node.childCount; i++)
            {
                var child = node.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    Show(child, path + "/" + child.name, text);
                }
            }
        }

        public static void Main(string[] args)
        {
            var player = Boot();
            var commands = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    commands.Add(line);
                }
                commands.CompleteAdding();
            }) { IsBackground = true }.Start();

            var clock = Stopwatch.StartNew();
            double last = 0, waitUntil = 0;
            while (!commands.IsCompleted || clock.Elapsed.TotalSeconds < waitUntil)
            {
                var now = clock.Elapsed.TotalSeconds;
                player.Frame((float)(now - last));
                last = now;
                while (now >= waitUntil && commands.TryTake(out var line))
                {
                    var words = line.Trim().Split(' ', 3);
                    var path = line.Trim().Substring(words[0].Length).Trim();
                    switch (words[0])
                    {
                        case "click":
                            Console.WriteLine(player.Click(path));
                            break;
                        case "type" when words.Length > 1:
                            Console.WriteLine(player.Type(words[1], words.Length > 2 ? words[2] : ""));
                            break;
                        case "wait" when words.Length > 1 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                            waitUntil = now + seconds;
                            break;
                        case "show":
                            Console.Write(player.Show());
                            break;
                        case "quit":
                            return;
                        case "":
                            break;
                        default:
                            Console.WriteLine("commands: click PATH, type PATH TEXT, wait SECONDS, show, quit");
                            break;
                    }
                }
                Thread.Sleep(1000 / 30);
            }
        }
    }
}
