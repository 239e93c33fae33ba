/*
 * Gives each test a fresh scene: preferences are wiped, the language set, an optional hook run,
 * then the scene started.
 */
using System;
using System.IO;
using Example;
using Servers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the example's scene afresh, with the ad network's content host running.</summary>
    public static class Scenes
    {
        public static readonly string Data = Path.Combine(AppContext.BaseDirectory, "Data");
        private static readonly LoopbackServer Content;

        /// <summary>
        /// Runs once before first use, so one server for the Data folder serves every test.
        /// </summary>
        static Scenes() => Content = ContentServer.Start(Data);

        public static Scene Start(SystemLanguage language = SystemLanguage.English, Action<Scene> beforeStart = null)
        {
            Application.systemLanguage = language;
            PlayerPrefs.DeleteAll();
            var scene = new Scene();
            // Lets a test adjust the scene before Start runs.
            beforeStart?.Invoke(scene);
            scene.Start();
            return scene;
        }
    }
}
