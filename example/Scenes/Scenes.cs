using UnityEngine;

namespace Example
{
    // The game's scenes in build order, each built from the plain objects its scripts use.
    public static partial class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("MainMenu", MainMenu);
            Engine.RegisterScene("MainGame", MainGame);
            Engine.RegisterScene("RoadLevel", RoadLevel);
            Engine.RegisterScene("ModeSelection", ModeSelection);
            Engine.RegisterScene("LevelSelect", LevelSelect);
        }

        // Scene 1 holds the story levels, the car and bus parts and the prison levels together.
        static void MainGame()
        {
            GameObject gameManager = Build.Obj("GameManager", null, typeof(AudioSource));
            StoryObjects();
            CarObjects(gameManager);
            PrisonObjects(gameManager);
        }
    }
}
