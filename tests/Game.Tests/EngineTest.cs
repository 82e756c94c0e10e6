using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts with an empty engine, time at zero, and its own persistent data folder.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataPath;

        protected EngineTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
            Engine.Reset();
        }

        /// <summary>Creates an inactive object, adds T, lets the caller set its fields as the inspector would, then activates it.</summary>
        protected static T Make<T>(string name = null, Action<T> setup = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            go.SetActive(false);
            T component = go.AddComponent<T>();
            setup?.Invoke(component);
            go.SetActive(true);
            return component;
        }

        /// <summary>What the engine logs while run runs; a frame logs what its scripts throw instead of rethrowing it.</summary>
        protected static string ErrorsOf(Action run)
        {
            TextWriter console = Console.Error;
            var errors = new StringWriter();
            Console.SetError(errors);
            try
            {
                run();
            }
            finally
            {
                Console.SetError(console);
            }
            return errors.ToString();
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            if (Directory.Exists(DataPath))
            {
                Directory.Delete(DataPath, true);
            }
        }
    }
}
