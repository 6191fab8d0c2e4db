using System;
using UnityEngine;

namespace Example
{
    // The host: registers the game's scenes, loads scene 0 as the player does at launch, then plays typed commands.
    public static class Program
    {
        public static void Main(string[] args)
        {
            Scenes.Register();
            Engine.Load(0);
            string line;
            while ((line = Console.ReadLine()) != null)
                Host.Execute(line);
        }
    }
}
