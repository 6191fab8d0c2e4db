using System.Collections.Generic;
using EVP;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The car and bus parts of MainGame and the road scene (issue 5). They sit at z >= 300, away from the story and prison objects.
    public static partial class Scenes
    {
        // Levels with stops and how many; level 3 carries its countdown in a child tagged "time".
        static readonly Dictionary<int, int> StopsPerLevel = new Dictionary<int, int> { { 4, 2 }, { 8, 1 } };
        const int Level3Seconds = 20;

        static void CarObjects(GameObject gameManager)
        {
            GameObject positions = Build.Obj("LevelsPositions", null, typeof(LevelManager));
            GameObject levels = Build.Obj("Levels", positions);
            for (int n = 1; n <= 10; n++)
                CarLevel(levels, n);

            // The bus: child 3 is the camera position, child 5 the camera target.
            GameObject bus = Build.Obj("Bus", positions, typeof(Rigidbody)).At(0, 0, 300).Tagged("Vehicle");
            bus.GetComponent<Rigidbody>().isKinematic = true;
            bus.Box(4, false);
            string[] parts = { "Body", "FrontDoor", "BackDoor", "CamPos", "Wheels", "CamTarget" };
            for (int i = 0; i < parts.Length; i++)
                Build.Obj(parts[i], bus).transform.localPosition = i == 3 ? new Vector3(0, 3, -8) : i == 5 ? new Vector3(0, 1, 2) : Vector3.zero;
            GameObject camForCar = Build.Obj("CamforCar", positions, typeof(Camera)).At(0, 5, 290).Off();

            GameObject parking = Build.Ui("parkingImage", null, typeof(Image)).Off();
            GameObject countDown = Build.Ui("countDownText", null, typeof(Text));

            var manager = positions.GetComponent<LevelManager>();
            manager.Levels = levels;
            manager.Bus = bus;
            manager.CamforCar = camForCar;
            manager.parkingImage = parking;
            manager.startPoints = new List<GameObject>();
            manager.EndPoints = new List<GameObject>();

            gameManager.AddComponent<GameManagerCar>().parkingImage = parking;
            gameManager.AddComponent<TimerScript>().countDownText = countDown.GetComponent<Text>();

            // Checkpoints are lit in name order, so they are made out of it.
            foreach (int n in new[] { 2, 3, 1 })
            {
                GameObject point = Build.Obj("CheckPoint" + n, null, typeof(MeshRenderer)).At(40, 0, 300 + 20 * n).Tagged("CheckPoints");
                point.Box(6, true);
                point.Tween<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);
            }

            Build.Obj("Vehicle Manager", null, typeof(VehicleStandardInput));
        }

        // Level n (inactive until LevelManager picks it): START, its stops, EndPoint 60 units ahead.
        static void CarLevel(GameObject levels, int n)
        {
            GameObject level = Build.Obj("Level" + n, levels).At(0, 0, 300 + 100 * (n - 1)).Off();
            Build.Obj("START", level).transform.localPosition = Vector3.zero;
            int stops;
            StopsPerLevel.TryGetValue(n, out stops);
            for (int s = 1; s <= stops; s++)
            {
                GameObject stop = Build.Obj("Stop", level, typeof(bl_MiniMapItem));
                stop.transform.localPosition = new Vector3(0, 0, 20 * s);
                foreach (string part in new[] { "Zone", "Passenger", "Arrow", "Marker" })
                    Build.Obj(part, stop);
            }
            GameObject end = Build.Obj("EndPoint", level, typeof(EndPointCollision), typeof(bl_MiniMapItem));
            end.transform.localPosition = new Vector3(0, 0, 60);
            end.Box(8, true);
            // The end point shows on the minimap once the player drives (GameScript.BtnCarControls).
            end.GetComponent<bl_MiniMapItem>().enabled = false;
            if (n == 3)
                Build.Obj(Level3Seconds.ToString(), level).Tagged("time");
        }

        static void RoadLevel()
        {
            StoryBase();
            for (int n = 1; n <= 10; n++)
                Build.Obj("levelPositionCar" + n).At(0, 0, 860 + 10 * n).transform.rotation = Quaternion.Euler(0, 180, 0);

            // The road runs toward -z: entering one environment's path collider puts the other 360 units ahead of it.
            GameObject env1 = Build.Obj("Env1").At(0, 0, 700);
            GameObject env2 = Build.Obj("Env2").At(0, 0, 1060);
            Build.Obj("PAth1Collider", env1).Box(10, true);
            Build.Obj("PAth2Collider", env2).Box(10, true);
            var terrain = Build.Obj("TerrainMove", null, typeof(TerrainMovement)).GetComponent<TerrainMovement>();
            terrain.Env1 = env1;
            terrain.Env2 = env2;
            terrain.sampleDesert = Build.Obj("sampleDesert").At(60, 0, 880);

            GameObject car = Host.Find("PlayerCar");
            car.AddComponent<ChkPathPosition>();
        }
    }
}
