/*
 * Boots the game the way the player does, against the game server stand-in started in-process on
 * a free loopback port, and runs its frames. Isolated runs a test's body (a lambda that captures
 * nothing) in a load context of its own, so that the game's singletons and the engine's scene
 * start fresh for every test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Threading;
using Game.GameCore;
using Server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GameRun : IDisposable
    {
        const float FrameTime = 1 / 30f;

        public readonly GameServer Server;
        public readonly Player.Player Player;

        public GameRun(int seed = 1)
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Server = new GameServer(port, seed);
            Server.Start();
            GameConfig.server_url = Server.Url;
            Player = global::Player.Player.Boot();
        }

        /// <summary>
        /// Runs frames for this long in game time.
        /// </summary>
        public void Frames(float seconds)
        {
            for (float time = 0; time < seconds; time += FrameTime)
            {
                Player.Frame(FrameTime);
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Runs frames until the condition holds; fails after ten seconds of real time.
        /// </summary>
        public void Until(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out");
                Frames(FrameTime);
            }
        }

        /// <summary>
        /// Agrees to the terms and logs in through the login window, then waits for the main screen.
        /// </summary>
        public void Login()
        {
            Click("LoginView/bottom/btn_check_agree");
            Click("LoginView/bottom/btn_login");
            Until(() => Player.Find("MainView") != null && Player.Find("GameTopView") != null);
        }

        public void Click(string path)
        {
            Assert.Equal("clicked " + path, Player.Click(path));
        }

        public Transform Node(string path)
        {
            return Assert.IsAssignableFrom<Transform>(Player.Find(path));
        }

        public string Text(string path)
        {
            return Node(path).GetComponent<Text>().text;
        }

        public bool IsOpen(string window)
        {
            return Player.Find(window) != null;
        }

        public void Dispose()
        {
            Server.Dispose();
        }

        public static void Isolated(Action body)
        {
            var context = new FreshContext();
            var tests = context.LoadFromAssemblyPath(typeof(GameRun).Assembly.Location);
            var method = (MethodInfo)tests.ManifestModule.ResolveMethod(body.Method.MetadataToken);
            try
            {
                method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType, true), null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        class FreshContext : AssemblyLoadContext
        {
            protected override Assembly Load(AssemblyName name)
            {
                var file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return name.Name.StartsWith("xunit") || !File.Exists(file) ? null : LoadFromAssemblyPath(file);
            }
        }
    }
}
