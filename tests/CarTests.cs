/*
 * Each test drives the game through text commands passed to Do: it sets a pref, loads a scene,
 * waits a number of seconds, moves an object to coordinates or sends a message to an object. It
 * then checks scene objects found by name through Obj, along with the log text gathered in Output.
 * Play always runs first, because the level that gets built follows the LevelNumber pref it sets.
 * The LM, UI and GM properties look their components up again on every access, so after a load
 * they reach the objects of the new scene.
 */
using System.Globalization;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Issue 5: the car and bus parts of MainGame (C1-C4) and the RoadLevel scene (R1), driven through the host.
    public class CarTests : GameTest
    {
        /// <summary>
        /// Found by name on every access rather than cached, so no test can hold a component from a
        /// scene an earlier load replaced.
        /// </summary>
        static LevelManager LM
        {
            get { return Obj("LevelsPositions").GetComponent<LevelManager>(); }
        }

        static UIController UI
        {
            get { return Obj("UIController").GetComponent<UIController>(); }
        }

        static GameManagerCar GM
        {
            get { return Obj("GameManager").GetComponent<GameManagerCar>(); }
        }

        /// <summary>
        /// The pref is set before the load so the scene starts with that level; "pref LevelNumber
        /// 4" followed by "load MainGame" makes Level4 the active level. Only R1 loads RoadLevel
        /// instead of the default.
        /// </summary>
        static void Play(int level, string scene = "MainGame")
        {
            Do("pref LevelNumber " + level);
            Do("load " + scene);
        }

        /// <summary>
        /// InvariantCulture keeps the decimal point a dot, so on a machine that writes 1.5 as "1,5"
        /// the coordinates still come out as separate, readable numbers in the command.
        /// </summary>
        static void MoveTo(string name, GameObject target)
        {
            Vector3 p = target.transform.position;
            Do(string.Format(CultureInfo.InvariantCulture, "move {0} {1} {2} {3}", name, p.x, p.y, p.z));
        }

        /// <summary>
        /// The fill is read through the Image stub, which clamps fillAmount to 0..1.
        /// </summary>
        static Image Meter
        {
            get { return GM.parkingImage.GetComponent<Image>(); }
        }

        [Fact]
        public void C1_LevelManagerSetsUpTheChosenLevel()
        {
            Play(4);
            Do("wait 0.5");

            Assert.True(Obj("Level4").activeSelf);
            Assert.False(Obj("Level1").activeSelf);
            // Level 4 puts the bus on its start point and queues two passengers and two stops, and
            // the first stop becomes the destination.
            Assert.Equal(LM.StartPoint.transform.position, Obj("Bus").transform.position);
            Assert.Equal(2, LM.StopsCount);
            Assert.Equal(new[] { "Passenger", "Passenger" }, LM.PassengersList.Select(p => p.name));
            Assert.Equal("Stop", LM.destination.name);
            Assert.False(LM.EndPoint.activeSelf);
            // The log line is matched exactly, question mark included.
            Assert.Contains("level Number ?Level4", Output);

            GameObject stop = LM.destination;
            // SetCamForCar switches on the car camera and lets physics move the bus. It hides
            // children 2 and 3 of the current stop and drops its minimap marker, then shows
            // EndPoint and makes it the destination.
            Do("send LevelsPositions SetCamForCar");
            Assert.True(Obj("CamforCar").activeSelf);
            Assert.False(Obj("Bus").GetComponent<Rigidbody>().isKinematic);
            Assert.False(stop.transform.GetChild(2).gameObject.activeSelf);
            Assert.False(stop.transform.GetChild(3).gameObject.activeSelf);
            Assert.True(stop.GetComponent<bl_MiniMapItem>().isDestroyed);
            Assert.True(LM.EndPoint.activeSelf);
            Assert.Same(LM.EndPoint, LM.destination);

            // ChangeCamTarget alternates between CamPos and Bus, so a second call returns to Bus.
            Do("send LevelsPositions ChangeCamTarget");
            Assert.Equal("CamPos", LM.currentCamTarget.name);
            Do("send LevelsPositions ChangeCamTarget");
            Assert.Equal("Bus", LM.currentCamTarget.name);
        }

        [Fact]
        public void C1_LevelWithoutStopsHeadsToTheEndPoint()
        {
            Play(1);
            Do("wait 0.5");

            Assert.Equal(0, LM.StopsCount);
            Assert.Same(LM.EndPoint, LM.destination);
            Assert.True(LM.EndPoint.activeInHierarchy);
        }

        [Fact]
        public void C2_CheckPointsLightInNameOrderAndFailStopsTheBus()
        {
            Play(1);
            Do("wait 0.1");

            // Checkpoints are ordered by name, and only the first one has an enabled collider, a
            // running TweenScale and a green tint of about 0.725 (checked to 2 places). The second
            // one is red and cannot be hit yet.
            Assert.Equal(new[] { "CheckPoint1", "CheckPoint2", "CheckPoint3" }, GM.CheckPoints.Select(c => c.name));
            GameObject first = Obj("CheckPoint1"), second = Obj("CheckPoint2");
            Assert.True(first.GetComponent<BoxCollider>().enabled);
            Assert.True(first.GetComponent<TweenScale>().enabled);
            Assert.Equal(0.725f, first.GetComponent<MeshRenderer>().material.color.g, 2);
            Assert.False(second.GetComponent<BoxCollider>().enabled);
            Assert.Equal(1f, second.GetComponent<MeshRenderer>().material.color.r);

            // Each ValidateCheckPoints hides the current checkpoint and arms the next one. The
            // third call, one for each of the three checkpoints, logs CanSuccess.
            Do("send GameManager ValidateCheckPoints");
            Assert.False(first.activeSelf);
            Assert.True(second.GetComponent<BoxCollider>().enabled);
            Assert.Equal(1, GM.CheckPointDone);
            Do("send GameManager ValidateCheckPoints");
            Do("send GameManager ValidateCheckPoints");
            Assert.Contains("CanSuccess", Output);

            // The bus is given speed first, so a zero velocity afterwards proves that LevelFail
            // stopped it. The fail popup is checked after a 1.6 s wait.
            Obj("Bus").GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
            Do("send GameManager LevelFail");
            Assert.Equal(Vector3.zero, Obj("Bus").GetComponent<Rigidbody>().velocity);
            Do("wait 1.6");
            Assert.True(UI.FailPopup.activeSelf);
        }

        [Fact]
        public void C3_ParkingTwoSecondsBrakesAndCompletesTheLevel()
        {
            Play(1);
            // Parking is timed. After 1 s on the end point the meter is about half full (1 of 2 s
            // gives 0.5), and the 0.4 to 0.6 range allows for frame timing.
            Do("wait 1");
            MoveTo("Bus", LM.EndPoint);
            Do("wait 1");
            Assert.True(GM.parkingImage.activeSelf);
            Assert.InRange(Meter.fillAmount, 0.4f, 0.6f);

            // At about 2.2 s the meter is hidden and left full, and the handbrake and reverse
            // input are held. Four more seconds bring success, and level 2 is unlocked.
            Do("wait 1.2");
            Assert.False(GM.parkingImage.activeSelf);
            Assert.Equal(1f, Meter.fillAmount);
            var input = Obj("Vehicle Manager").GetComponent<VehicleStandardInput>();
            Assert.True(input.handBrake);
            Assert.Equal(1f, input.reverseInput);

            Do("wait 4");
            Assert.Equal(GameManagerCar.GameState.LevelSuccess, GM.gameState);
            Assert.True(UI.LevelSuccessPopup.activeSelf);
            Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        }

        [Fact]
        public void C3_LeavingTheEndPointEarlyResetsTheMeter()
        {
            Play(1);
            Do("wait 1");
            MoveTo("Bus", LM.EndPoint);
            Do("wait 1");
            // At z 340 the bus is off the end point, and the meter hides and drops to 0. On
            // return, 1.5 s is not enough to brake, which shows the timing restarted instead of
            // resuming.
            Do("move Bus 0 0 340");
            Do("wait 0.1");

            Assert.False(GM.parkingImage.activeSelf);
            Assert.Equal(0f, Meter.fillAmount);
            MoveTo("Bus", LM.EndPoint);
            Do("wait 1.5");
            Assert.True(GM.parkingImage.activeSelf);
            Assert.False(Obj("Vehicle Manager").GetComponent<VehicleStandardInput>().handBrake);
        }

        [Fact]
        public void C4_Level3CountdownFailsTheLevelAtZero()
        {
            Play(3);
            Do("wait 1");
            // One second in, the clock reads 19 s, so it starts from about 20 s.
            Text text = Obj("GameManager").GetComponent<TimerScript>().countDownText;
            Assert.StartsWith("00:19:", text.text);

            // At 19.5 s nothing has failed yet, and by 20.3 s the timeout is logged.
            Do("wait 18.5");
            Assert.DoesNotContain("LEVEL FAILED b/c time.", Output);
            Do("wait 0.8");
            Assert.Contains("LEVEL FAILED b/c time.", Output);
            Assert.StartsWith("00:00:", text.text);
            Do("wait 1.6");
            Assert.True(UI.FailPopup.activeSelf);
            Assert.Equal(GameManagerCar.GameState.LevelFail, GM.gameState);
            // Even after the extra waits the timeout is logged once, and the text stays at zero.
            Assert.Single(Output.Split('\n'), line => line.Contains("LEVEL FAILED b/c time."));
            Assert.StartsWith("00:00:", text.text);
        }

        [Fact]
        public void C4_CountdownRunsOnlyOnLevel3()
        {
            Play(1);
            Do("wait 2");
            // On any level other than 3 the countdown text is left empty.
            Assert.Equal("", Obj("GameManager").GetComponent<TimerScript>().countDownText.text);
        }

        [Fact]
        public void R1_RoadLevelPlacesTheCarHintsAndSwapsEnvironments()
        {
            Play(7, "RoadLevel");
            Do("wait 0.1");
            // Level 7 on RoadLevel places PlayerCar at levelPositionCar7.
            Assert.Equal(Obj("levelPositionCar7").transform.position, Obj("PlayerCar").transform.position);
            float desert = Obj("sampleDesert").transform.position.z;

            // After 4 s the road hint is shown and the desert environment has moved more than 50
            // units forward in z.
            Do("wait 4");
            Assert.Equal("Shoot gangsters on the road.", UI.HintImage.transform.GetChild(0).GetComponent<Text>().text);
            Assert.True(Obj("sampleDesert").transform.position.z > desert + 50);

            var terrain = Obj("TerrainMove").GetComponent<TerrainMovement>();
            // Entering a path collider sets that path's flag and places the other environment 360
            // units from the first in z. Path1 puts Env2 at Env1 minus 360, and Path2 reverses
            // this.
            MoveTo("PlayerCar", Obj("PAth1Collider"));
            Do("wait 0.1");
            Assert.True(terrain.isPath1);
            Assert.Equal("sampleDesert", terrain.Env2.transform.parent.name);
            Assert.Equal(terrain.Env1.transform.position.z - 360, terrain.Env2.transform.position.z, 2);

            MoveTo("PlayerCar", Obj("PAth2Collider"));
            Do("wait 0.1");
            Assert.True(terrain.isPath2);
            Assert.False(terrain.isPath1);
            Assert.Equal(terrain.Env2.transform.position.z - 360, terrain.Env1.transform.position.z, 2);
        }

        // Levels 5 and 9 (GameScript's number) open the objective at once; 2 and 10 (LevelManager's) after 2.5 s;
        // any other level completes.
        [Theory]
        [InlineData(1, true, GameManagerCar.GameState.LevelSuccess)]
        [InlineData(2, false, GameManagerCar.GameState.LevelSuccess)]
        [InlineData(5, false, GameManagerCar.GameState.InGame)]
        [InlineData(10, false, GameManagerCar.GameState.LevelSuccess)]
        public void EndPoint_OutcomeDependsOnTheLevel(int level, bool completes, GameManagerCar.GameState state)
        {
            // 1.5 s before the move and 7 s after it cover the 2.5 s delay as well as the success
            // sequence.
            Play(level);
            Do("wait 1.5");
            MoveTo("Bus", LM.EndPoint);
            Do("wait 7");

            Assert.Equal(state, GM.gameState);
            Assert.Equal(completes, UI.LevelSuccessPopup.activeSelf);
            // The objective image is checked only where the success popup stayed hidden.
            if (!completes)
                Assert.True(Obj("GameScript").GetComponent<GameScript>().ObjectiveTextImage.activeSelf);
        }

        [Fact]
        public void StopDone_WithStopsLeftKeepsTheEndPointHidden()
        {
            Play(4);
            Do("wait 0.5");
            GameObject first = LM.destination;
            // Level 4 has two stops. One StopDone leaves one and logs its count, the end point
            // stays hidden, and the destination is the same object as before.
            Do("send LevelsPositions StopDone");

            Assert.Equal(1, LM.StopsCount);
            Assert.Contains("objectListCount ? 1", Output);
            Assert.False(LM.EndPoint.activeSelf);
            Assert.Same(first, LM.destination);
        }

        [Fact]
        public void StopDone_WithNoStopsLeftShowsTheEndPoint()
        {
            Play(4);
            Do("wait 0.5");
            // A second StopDone empties the stops, and the destination moves to the now visible
            // end point.
            Do("send LevelsPositions StopDone");
            Do("send LevelsPositions StopDone");

            Assert.Equal(0, LM.StopsCount);
            Assert.True(LM.EndPoint.activeSelf);
            Assert.Same(LM.EndPoint, LM.destination);
        }
    }
}
