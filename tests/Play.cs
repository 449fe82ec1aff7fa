using System;
using System.IO;
using Example;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// Plays a scene through the start, as a user types it, and gives back what it printed.
    /// </summary>
    public static class Play
    {
        public static string Scene(string scene, params string[] commands)
        {
            Runner.Load(scene);
            return Commands(commands);
        }

        /// <summary>
        /// Runs more commands on the scene already loaded.
        /// </summary>
        public static string Commands(params string[] commands)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                foreach (string command in commands)
                {
                    Runner.Execute(command);
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// The component of that type on the active object of that name.
        /// </summary>
        public static T Get<T>(string name)
        {
            return GameObject.Find(name).GetComponent<T>();
        }
    }
}
