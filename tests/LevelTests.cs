/*
 * Plays whole levels through the GameTest command strings and checks the resulting UI text, car
 * physics, saved prefs and time scale. Each test calls Start with a command list, often built by
 * Level, then Run for further commands, asserting between steps. The static properties look up
 * GameplayManager, LevelManager and UI objects on every read, so they still point at live objects
 * after a reload replaces the scene. Reloads captures the LevelManager before its commands run and
 * requires it to be gone afterwards, with a new one in its place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelTests : GameTest
    {
        static Rigidbody Body { get { return Find<GameplayManager>().RD; } }
        static RCC_CarControllerV3 Car { get { return Find<GameplayManager>().currentcar; } }
        static LevelManager Manager { get { return Find<LevelManager>(); } }
        static AudioSource Horn { get { return Find<GameplayManager>().horn; } }
        /// <summary>
        /// Reads the shared material, so the color is the one every renderer using that material
        /// shows, and reading it creates no per-renderer copy.
        /// </summary>
        static Color Paint(string name) { return Obj(name).GetComponent<Renderer>().sharedMaterial.color; }
        static float Fuel { get { return Obj("fill").GetComponent<UnityEngine.UI.Image>().fillAmount; } }

        void Reloads(params string[] commands)
        {
            // Unity's overloaded == reports a destroyed object as null, so the check passes only
            // if the commands unloaded the old manager and a fresh one was found afterwards.
            LevelManager old = Manager;
            Run(commands);
            Assert.True(old == null && Manager != null);
        }

        [Fact]
        public void LevelStartsAtItsPointWithItsCarRewardAndArrow()
        {
            // Car 2 and level index 3 are chosen before scene 1 loads; the level texts are
            // one-based, so index 3 shows as Level 4 and as 4.
            Start("Active.SetCarID 2", "MenuLevel.LevelSet 3", "Loading.LoadScreen 1", "wait 1");
            // Exactly one of the Scenes.LevelCount level roots may be active, and it must be the
            // chosen one.
            Assert.Equal(new[] { 3 }, Enumerable.Range(0, Scenes.LevelCount).Where(i => Obj("Level" + i).activeSelf));
            Assert.Equal("Level 4", Text("LvelText"));
            Assert.Equal("4", Text("LevelValue"));
            Assert.Contains(" 4 ", Text("FaildLevelValue"));
            Assert.Equal("80", Text("RewardValue"));
            Assert.Equal("26", Text("RewardAdsValue"));
            Assert.True(Shown("RewardAdMenu"));
            Assert.False(Shown("Timermenu") || Find<LevelTimer>().enabled);
            Assert.Equal("Pegu405", Car.name);
            Assert.False(Shown("pride"));
            Assert.Equal(new Vector3(0, 0, 600), Car.transform.position);
            // The level starts with the car frozen kinematic but with its engine already running.
            Assert.True(Body.isKinematic && Car.engineRunning);
            Assert.Equal(2f, Find<Camera>().aspect);
            Assert.Equal(new Vector3(20, 0, 650).normalized, Obj("LookAt").transform.forward);
            Assert.Equal("21", Text("DistanceText"));
            // The distance readout tracks the car: moving it to (20,0,610) and running FixCarSpeed
            // brings the readout from 21 to 16 and releases the kinematic hold.
            Car.transform.position = new Vector3(20, 0, 610);
            Run("GameplayManager.FixCarSpeed");
            Assert.Equal("16", Text("DistanceText"));
            Assert.False(Body.isKinematic);
        }

        [Fact]
        public void FreeRideStartsAtCarPosition2WithTrafficAndHorn()
        {
            // PlayHorn toggles: the first call starts the horn and the second stops it.
            Start("Loading.LoadScreen 2", "wait 1", "GameplayManager.PlayHorn");
            Assert.Equal(new Vector3(500, 0, 0), Car.transform.position);
            Car.transform.position = new Vector3(500, 0, 40);
            // No command runs between moving the car and this check, so Traffic must already share
            // the car's position rather than follow it over later frames.
            Assert.Equal(Car.transform.position, Obj("Traffic").transform.position);
            Assert.True(Horn.isPlaying);
            Run("GameplayManager.PlayHorn");
            Assert.False(Horn.isPlaying);
        }

        [Fact]
        public void ParkingInAllFourCornersPaysUnlocksAndStopsTime()
        {
            // Entering a corner trigger turns the spot and arrow red, and leaving restores white
            // and black; only with all four corners entered does the spot turn green and pay, so
            // three corners still leave 0 coins.
            Start(Level(0, "GameplayManager.PlayHorn", "enter Level0Corner1"));
            Assert.Equal(Color.red, Paint("Spot0"));
            Assert.Equal(Color.red, Paint("ArrowMesh"));
            Run("exit Level0Corner1");
            Assert.Equal(Color.white, Paint("Spot0"));
            Assert.Equal(Color.black, Paint("ArrowMesh"));
            Run("enter Level0Corner1", "enter Level0Corner2", "enter Level0Corner3");
            Assert.Equal(0, Coins);
            Run("enter Level0Corner4");
            Assert.Equal(Color.green, Paint("Spot0"));
            Assert.Equal(Color.green, Paint("ArrowMesh"));
            Assert.Equal(50, Coins);
            // Winning level 0 writes 2 to Levell1, the next level's key, and 2 to LevelReloaded0
            // for the level just won.
            Assert.Equal(2, PlayerPrefs.GetInt("Levell1"));
            Assert.Equal(2, PlayerPrefs.GetInt("LevelReloaded0"));
            Assert.True(Shown("ParkingPanel") && Shown("NextlevelBtn") && Shown("panel"));
            Assert.True(Manager.SuccsessLvlSound.isPlaying && !Manager.SuccsessLvlSound.mute);
            // Success mutes the horn and sets timeScale to 0, freezing play behind the parking
            // panel.
            Assert.True(Horn.mute);
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void WonLastLevelShowsAndPaysFiveAndHidesNextLevel()
        {
            // A LevelReloaded value of 2 for level 19 lowers its reward to 5 and hides the ad
            // reward offer; after the win, no next-level button appears for this level.
            PlayerPrefs.SetInt("LevelReloaded19", 2);
            Start(Level(19));
            Assert.Equal("5", Text("RewardValue"));
            Assert.False(Shown("RewardAdMenu"));
            Run("enter Level19Corner1", "enter Level19Corner2", "enter Level19Corner3", "enter Level19Corner4");
            Assert.Equal(5, Coins);
            Assert.False(Shown("NextlevelBtn"));
        }

        [Fact]
        public void SecondHitFailsTheLevelAndAdColisionResumes()
        {
            // The first hit shows 1/1 without failing; the second fails the level, mutes the horn,
            // freezes the body and disables the car's Colision component.
            Start(Level(0, "GameplayManager.FixCarSpeed", "GameplayManager.PlayHorn", "hit"));
            Assert.Equal("1/1", Text("Colision"));
            Assert.False(Shown("FaildMenu"));
            Run("hit");
            Assert.True(Shown("FaildMenu") && Horn.mute && Body.isKinematic);
            Assert.False(Car.GetComponent<Colision>().enabled);
            // AdColision 0 undoes the failure and hits count again, starting from a 1/0 display;
            // four seconds later another hit leaves ColisionCount at 1.
            Run("LevelManager.AdColision 0", "hit");
            Assert.Equal("1/0", Text("Colision"));
            Assert.False(Shown("FaildMenu") || Horn.mute || Manager.LevelFaild);
            Run("wait 4", "hit");
            Assert.Equal(1, Manager.ColisionCount);
        }

        [Fact]
        public void TimerCountsDownFailsAtZeroAndAddTimesResumes()
        {
            // After 10 s the countdown reads 02 : 24, so level 19's timer began at 2:34, which is
            // 154 s, while yourTime counts the 10 s used.
            Start(Level(19, "GameplayManager.FixCarSpeed", "LevelTimer.StartTimer", "wait 10"));
            Assert.True(Shown("Timermenu") && Shown("UserEndTimePanel"));
            Assert.Equal("02 : 24", Text("TimerText"));
            Assert.Equal("00 : 10", Text("yourTime"));
            // Waiting 150 s is more than the 144 s left; the display stops at 00 : 00 rather than
            // going negative, and the level fails with TimeEnd set.
            Run("wait 150");
            Assert.Equal("00 : 00", Text("TimerText"));
            Assert.True(Shown("FaildMenu") && Body.isKinematic && Manager.LevelFaild && Manager.TimeEnd);
            // AddTimes resumes the countdown and clears LevelFaild; 5 s after the call, the
            // display shows 00 : 05.
            Run("LevelTimer.AddTimes 11", "wait 5");
            Assert.Equal("00 : 05", Text("TimerText"));
            Assert.False(Shown("FaildMenu") || Manager.LevelFaild);
        }

        [Fact]
        public void FuelDrainsWhileDrivingAndSurvivesReloads()
        {
            // key R reloads the level. Driving at input 2 for 10 s leaves the tank full, while
            // input 3 for 10 s drops it to 0.96, so fuel drains at input 3 but not at 2.
            Start(Level(0, "key R", "wait 1", "GameplayManager.FixCarSpeed", "drive 2", "wait 10"));
            Assert.Equal(1f, Fuel);
            Assert.False(Shown("FuelAdPanel"));
            Run("drive 3", "wait 10", "key R", "wait 1");
            Assert.Equal(0.96f, Fuel, 3);
            // The gauge equals the Fuelvalue pref divided by 100, and that value survives the
            // reload.
            Assert.Equal(PlayerPrefs.GetFloat("Fuelvalue") / 100, Fuel, 5);
            // Writing 0.5 to the pref gives a gauge of 0.005 on the next reload, which 2 s of
            // driving empties; the Fuel pref then holds 3, and both the empty gauge and the fuel
            // ad panel outlast Restart.
            PlayerPrefs.SetFloat("Fuelvalue", 0.5f);
            Run("key R", "wait 1", "drive 3", "wait 2");
            Assert.Equal(3, PlayerPrefs.GetInt("Fuel"));
            Assert.True(Shown("FuelAdPanel"));
            Run("Load_level.Restart", "wait 1");
            Assert.Equal(0f, Fuel);
            Assert.True(Shown("FuelAdPanel"));
        }

        [Fact]
        public void RepairGoldTakes25AndRepairs()
        {
            // 30 coins cover the 25-coin repair and leave 5; the hit is what makes the repair
            // button appear.
            Coins = 30;
            Start(Level(0, "hit"));
            Assert.True(Shown("RepairButton") && !Car.repaired);
            Assert.Equal("30", Text("GoldValue"));
            Run("CarRepairSystem.RepairGold", "wait 0.1");
            Assert.Equal(5, Coins);
            Assert.True(Car.repaired && !Shown("RepairButton"));
        }

        [Fact]
        public void RepairGoldWithoutCoinsShowsTheStateFor2Seconds()
        {
            // 24 coins is one short of the price, so nothing is spent, and the State text is
            // visible for only 2 s.
            Coins = 24;
            Start(Level(0, "hit", "CarRepairSystem.RepairGold"));
            UnityEngine.UI.Text state = Obj("State").GetComponent<UnityEngine.UI.Text>();
            Assert.True(state.enabled && state.text != "");
            Assert.Equal(24, Coins);
            Run("wait 2");
            Assert.False(state.enabled || Car.repaired);
        }

        [Fact]
        public void PauseRemoveCarsAndEveryReload()
        {
            // Pausing sets timeScale to 0 and shows the menu, unpausing restores 1, and
            // Destroycars removes every object tagged removable.
            Start(Level(0, "Load_level.Pause_menu true"));
            Assert.True(Time.timeScale == 0 && Shown("menu"));
            Run("Load_level.Pause_menu false", "Load_level.Destroycars");
            Assert.True(Time.timeScale == 1 && !Shown("menu"));
            Assert.Empty(GameObject.FindGameObjectsWithTag("removable"));
            // NextLevel and then Restart reload the next level, whose car starts at (0,0,200) with
            // three removable cars again.
            Reloads("LevelManager.NextLevel", "Load_level.Restart", "wait 1");
            Assert.Equal(new Vector3(0, 0, 200), Car.transform.position);
            Assert.Equal(3, GameObject.FindGameObjectsWithTag("removable").Length);
            // LoadLevelGame saves the index in LevelID and activates only that level root; key R
            // and entering RestartWithColision each cause a reload, and LoadLevel Menu returns to
            // scene 0.
            Run("LevelManager.LoadLevelGame 5");
            Assert.Equal(5, PlayerPrefs.GetInt("LevelID"));
            Assert.Equal(new[] { 5 }, Enumerable.Range(0, Scenes.LevelCount).Where(i => Obj("Level" + i).activeSelf));
            Reloads("key R", "wait 1");
            Assert.Equal(new Vector3(0, 0, 1000), Car.transform.position);
            Reloads("enter RestartWithColision", "wait 1");
            Run("Load_level.LoadLevel Menu", "wait 1");
            Assert.Equal(0, PlayerLoop.ActiveScene);
        }
    }
}
