/*
 * Tests the garage scene: car browsing, buying cars and options, paint, spoilers, rims, plates,
 * suspension, camber, level choice and menu actions. The helpers reach into the car object named
 * "Car" plus its index: Part finds a named child, Mat reads that part's material name, and Car
 * gets its RCC_CarControllerV3. Many tests seed PlayerPrefs keys that end in a car index before
 * Start, or change settings and then Restart, to show that each car's settings come back from
 * saved prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GarageTests : GameTest
    {
        static GameObject Part(int car, string name)
        {
            // Passing true includes inactive children, so hidden spoilers and rims are found;
            // First throws when no part has the name, which fails the test.
            return Obj("Car" + car).GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
        }

        static string Mat(int car, string name)
        {
            // sharedMaterial is read because the material getter gives the renderer its own copy
            // named with " (Instance)"; ?. yields null for a part whose renderer has no material.
            return Part(car, name).GetComponent<Renderer>().sharedMaterial?.name;
        }

        static RCC_CarControllerV3 Car(int car)
        {
            return Obj("Car" + car).GetComponent<RCC_CarControllerV3>();
        }

        [Fact]
        public void BrowsesToTheNextCarWithItsPriceLogoAndLockMenu()
        {
            // Car 1 is not owned, so moving to it shows its price 250, Logo1 on the logo material
            // and the lock menu.
            Start("Menumanager.NextCar");
            Assert.True(Shown("Car1"));
            Assert.False(Shown("Car0"));
            Assert.Equal("250", Text("GoldText"));
            Assert.Equal("Logo1", Find<Menumanager>().CarsLogoMaterial.mainTexture.name);
            Assert.True(Shown("lock_menu"));
            Assert.False(Shown("upgrade_menu"));
            // Going back saves Carid 0 and, car 0 being owned, shows the upgrade menu with price
            // 0.
            Run("Menumanager.PrevCar");
            Assert.Equal(0, PlayerPrefs.GetInt("Carid"));
            Assert.True(Shown("upgrade_menu"));
            Assert.Equal("0", Text("GoldText"));
            // With pos set, two round trips must leave Car0 at the same spot, so the move must not
            // add up over trips.
            Find<Menumanager>().pos = new Vector3(1, 0, 0);
            Run("Menumanager.NextCar", "Menumanager.PrevCar");
            Vector3 spot = Obj("Car0").transform.position;
            Run("Menumanager.NextCar", "Menumanager.PrevCar");
            Assert.True(spot == Obj("Car0").transform.position);
        }

        [Fact]
        public void BrowsingStopsAtBothEndsAndStartShowsTheSavedCar()
        {
            // PrevCar at car 0 stays on car 0.
            Start("Menumanager.PrevCar");
            Assert.True(Shown("Car0"));
            // Starting with Carid 22 shows car 22; NextCar stays there, so 22 is the last car,
            // priced 5500.
            PlayerPrefs.SetInt("Carid", 22);
            Restart("Menumanager.NextCar");
            Assert.True(Shown("Car22"));
            Assert.Equal(22, PlayerPrefs.GetInt("Carid"));
            Assert.Equal("5500", Text("GoldText"));
            Assert.Equal("Logo22", Find<Menumanager>().CarsLogoMaterial.mainTexture.name);
        }

        [Fact]
        public void ChangingCarRefreshesEverySettingOfTheNewCar()
        {
            // Every key ends in 1, so only car 1's settings are seeded; lock1 and colorBuy1 at 2
            // mark the car and its colour option as bought.
            PlayerPrefs.SetInt("lock1", 2);
            PlayerPrefs.SetInt("colorBuy1", 2);
            PlayerPrefs.SetInt("prefs1", 2);
            PlayerPrefs.SetInt("material1", 4);
            PlayerPrefs.SetInt("spoilerr1", 3);
            PlayerPrefs.SetInt("rimid1", 2);
            PlayerPrefs.SetInt("Rimcolor1", 1);
            PlayerPrefs.SetInt("Iscolorsave1", 2);
            PlayerPrefs.SetFloat("FrontWheelSuspention1", 0.2f);
            PlayerPrefs.SetFloat("RearWheelCamber1", 0.7f);
            PlayerPrefs.SetInt("isDefult1", 2);
            PlayerPrefs.SetString("cityValue1", "55");
            PlayerPrefs.SetInt("City1value1", 5);
            Start("Menumanager.NextCar");
            Assert.True(Shown("upgrade_menu"));
            Assert.False(Shown("colorlock"));
            // material1 4 paints the body and the chosen spoiler with Paint4, and rimid1 2 shows
            // the Rim2 set.
            Assert.StartsWith("Paint4", Mat(1, "Body"));
            Assert.True(Part(1, "Spoiler3").activeSelf);
            Assert.StartsWith("Paint4", Mat(1, "Spoiler3"));
            Assert.True(Part(1, "Rim2_0").activeSelf);
            Assert.Equal("RimColor1", Mat(1, "Rim2_3"));
            // Front suspension and rear camber come from their prefs as soon as the car is shown.
            Assert.Equal(0.2f, Car(1).FrontLeftWheelCollider.wheelCollider.suspensionSpring.targetPosition);
            Assert.Equal(0.7f, Car(1).rearCamber);
            Assert.True(Part(1, "CustomPelak").activeSelf);
            // isDefult1 2 shows the custom plate; cityValue1 feeds the plate text and City1value1
            // the menu digit.
            Assert.Equal("55", Part(1, "RCustomCity").GetComponent<TextMesh>().text);
            Assert.Equal("5", Text("City1text"));
        }

        [Fact]
        public void BuysTheCarWithEnoughCoins()
        {
            // 300 coins minus the 250 price leaves 50, and lock1 becomes 2.
            Coins = 300;
            Start("Menumanager.NextCar", "Menumanager.BuyCar");
            Assert.Equal(2, PlayerPrefs.GetInt("lock1"));
            Assert.Equal(50, Coins);
            Assert.Equal("50", Text("CoinText"));
            Assert.True(Shown("upgrade_menu"));
        }

        [Fact]
        public void TooFewCoinsShowTheErrorFor4_5SecondsAndTakeNothing()
        {
            // 249 is one coin short; the error is still up at 4.4 s and gone by 4.6 s, and nothing
            // is taken.
            Coins = 249;
            Start("Menumanager.NextCar", "Menumanager.BuyCar", "wait 4.4");
            Assert.True(Shown("ErrorDialog"));
            Assert.True(Shown("lock_menu"));
            Assert.Equal(249, Coins);
            Run("wait 0.2");
            Assert.False(Shown("ErrorDialog"));
        }

        [Fact]
        public void UnlockAllOwnsCarsZeroTo16()
        {
            // lock0 to lock16 are set to 2 while lock17 keeps the default 0.
            Start("CarsLockSystem.unlockAll");
            Assert.All(Enumerable.Range(0, 17), i => Assert.Equal(2, PlayerPrefs.GetInt("lock" + i)));
            Assert.Equal(0, PlayerPrefs.GetInt("lock17"));
        }

        [Fact]
        public void BuysRimsAndOpensTheirMenu()
        {
            // Option 5 costs 250, so 400 leaves 150; opening it then shows RimMenu and hides
            // selectcar.
            Coins = 400;
            Start("BuyObjectMenu.BuyColor 5", "BuyObjectMenu.CheckBuyedColorr 5");
            Assert.Equal(150, Coins);
            Assert.Equal("150", Text("CoinText"));
            Assert.False(Shown("RimLock"));
            Assert.True(Shown("RimMenu"));
            Assert.False(Shown("selectcar"));
        }

        [Fact]
        public void EachOptionCostsItsPriceExactly()
        {
            // The three arrays are matched by option index i.
            int[] prices = { 100, 120, 100, 150, 150, 250, 180, 180 };
            string[] locks = { "colorlock", "suspenlock", "RimColorLock", "TextureColorLock", "SpoilerLock", "RimLock", "PelakLock", "camberlock" };
            string[] menus = { "ColorMenu", "SuspenMenu", "RimColorMenu", "TextureColormenu", "SpoilerMenu", "RimMenu", "PelakMenu", "CamberMenu" };
            Start();
            for (int i = 0; i < 8; i++)
            {
                // One coin short must take nothing and keep the lock shown.
                Coins = prices[i] - 1;
                Run("BuyObjectMenu.BuyColor " + i);
                Assert.Equal(prices[i] - 1, Coins);
                Assert.True(Shown(locks[i]));
                // The exact price must bring the balance to 0 and open the option's menu.
                Coins = prices[i];
                Run("BuyObjectMenu.BuyColor " + i, "BuyObjectMenu.CheckBuyedColorr " + i);
                Assert.Equal(0, Coins);
                Assert.False(Shown(locks[i]));
                Assert.True(Shown(menus[i]));
            }
        }

        [Fact]
        public void FailedPurchaseShowsTheErrorFor4_2SecondsAndLockedOptionsPrompt()
        {
            // Option 1 costs all 120 coins, so option 0 at 100 fails and shows the error.
            Coins = 120;
            Start("BuyObjectMenu.BuyColor 1", "BuyObjectMenu.BuyColor 0", "wait 4.1");
            Assert.True(Shown("error"));
            Assert.Equal(0, Coins);
            // The error is gone by 4.3 s; opening a locked option shows Colorlockitem instead of
            // its menu.
            Run("wait 0.2", "BuyObjectMenu.CheckBuyedColorr 0");
            Assert.False(Shown("error"));
            Assert.True(Shown("Colorlockitem"));
            Assert.False(Shown("ColorMenu"));
            // Car 1 shows suspenlock although option 1 was bought on car 0, so options are bought
            // per car.
            Run("Menumanager.NextCar");
            Assert.True(Shown("suspenlock"));
            Assert.False(Shown("Colorlockitem"));
        }

        [Fact]
        public void PaintsTheBodyAndItsSpoilers()
        {
            // One call paints the body, all eleven spoilers Spoiler0 to Spoiler10, and saves
            // material0.
            Start("ChangeMterial.chandematerial 3");
            Assert.StartsWith("Paint3", Mat(0, "Body"));
            Assert.All(Enumerable.Range(0, 11), s => Assert.StartsWith("Paint3", Mat(0, "Spoiler" + s)));
            Assert.Equal(3, PlayerPrefs.GetInt("material0"));
        }

        [Fact]
        public void EachCarKeepsItsPaintAcrossCarChangesAndRestarts()
        {
            // Each car keeps its own paint while browsing.
            Start("ChangeMterial.chandematerial 3", "Menumanager.NextCar", "ChangeMterial.chandematerial 5", "Menumanager.PrevCar");
            Assert.StartsWith("Paint3", Mat(0, "Body"));
            Assert.StartsWith("Paint5", Mat(1, "Body"));
            // After a restart car 0's paint comes back from material0, on its spoilers too.
            Restart();
            Assert.StartsWith("Paint3", Mat(0, "Body"));
            Assert.StartsWith("Paint3", Mat(0, "Spoiler0"));
        }

        [Fact]
        public void ShowsTheChosenSpoiler()
        {
            Start("SpoilerSystem.SetSpoiler 2");
            // Only Spoiler2 may be active among the eleven.
            Assert.Equal(new[] { "Spoiler2" }, Enumerable.Range(0, 11).Select(s => Part(0, "Spoiler" + s)).Where(g => g.activeSelf).Select(g => g.name));
        }

        [Fact]
        public void EachCarKeepsItsSpoilerAcrossCarChangesAndRestarts()
        {
            // The spoiler set on car 1 must not show on car 0, or the reverse, and car 0's choice
            // survives a restart.
            Start("SpoilerSystem.SetSpoiler 2", "Menumanager.NextCar", "SpoilerSystem.SetSpoiler 7", "Menumanager.PrevCar");
            Assert.True(Part(0, "Spoiler2").activeSelf);
            Assert.False(Part(1, "Spoiler2").activeSelf);
            Restart();
            Assert.True(Part(0, "Spoiler2").activeSelf);
            Assert.False(Part(0, "Spoiler0").activeSelf);
        }

        [Fact]
        public void SetsAndColoursTheRims()
        {
            // All four wheels switch to Rim3 and hide the default rim.
            Start("RimsChange.SetRim 3", "RimsChange.ChangeRimColor 2");
            Assert.All(Enumerable.Range(0, 4), w =>
            {
                Assert.True(Part(0, "Rim3_" + w).activeSelf);
                Assert.False(Part(0, "DefultRim_" + w).activeSelf);
                // The rim colour also reaches the Rim15 set, not only the rim that is shown.
                Assert.Equal("RimColor2", Mat(0, "Rim15_" + w));
            });
            // Car 1's Rim3_0 has no material, so Mat gives null and the colour did not reach car
            // 1.
            Assert.Null(Mat(1, "Rim3_0"));
        }

        [Fact]
        public void RimsAndRimPaintComeBackAfterCarChangeRestartAndIdupdate()
        {
            // change_matreial 6 on car 1 must come back after the restart as RimPaint6.
            Start("RimsChange.SetRim 3", "RimsChange.ChangeRimColor 2", "Menumanager.NextCar", "RimMaterial.change_matreial 6");
            Restart();
            Assert.Equal("RimPaint6", Mat(1, "DefultRim_2"));
            // idupdate reads Rimcolor1 again, so a pref changed outside the menu shows up without
            // a restart.
            PlayerPrefs.SetInt("Rimcolor1", 7);
            Run("RimMaterial.idupdate");
            Assert.Equal("RimPaint7", Mat(1, "DefultRim_2"));
            Run("Menumanager.PrevCar");
            Assert.True(Part(0, "Rim3_1").activeSelf);
            Assert.Equal("RimColor2", Mat(0, "Rim3_1"));
        }

        [Fact]
        public void SavesACustomPlate()
        {
            // Digits change one step per call, and SavePelak writes the result to both plates,
            // front and rear.
            Start("SetPelak.City1ChangeValue false", "SetPelak.City2ChangeValue false", "SetPelak.Num21Changevalue true",
                "SetPelak.Num22Changevalue true", "SetPelak.Num22Changevalue true", "SetPelak.Num11Changevalue false", "SetPelak.SetHarf ب", "SetPelak.SavePelak");
            Assert.True(Part(0, "CustomPelak").activeSelf);
            Assert.False(Part(0, "DefultPelak").activeSelf);
            foreach (string side in new[] { "F", "R" })
            {
                Assert.Equal("99", Part(0, side + "CustomCity").GetComponent<TextMesh>().text);
                Assert.Equal("132", Part(0, side + "CustomNum2").GetComponent<TextMesh>().text);
                Assert.Equal("91", Part(0, side + "CustomNum1").GetComponent<TextMesh>().text);
                Assert.Equal("ب", Part(0, side + "CustomChar").GetComponent<TextMesh>().text);
            }
        }

        [Fact]
        public void DigitsWrapAround()
        {
            Start();
            foreach (string digit in new[] { "City1ChangeValue", "Num21Changevalue", "Num22Changevalue", "Num23Changevalue", "Num11Changevalue", "Num12Changevalue" })
            {
                // The text object's name comes from the command: "Num21Changevalue".Substring(3,
                // 2) gives "21", so the text is num21text; names starting with C use City1text.
                string text = (digit[0] == 'C' ? "City1" : "num" + digit.Substring(3, 2)) + "text";
                Run("SetPelak." + digit + " false");
                Assert.Equal("9", Text(text));
                Run("SetPelak." + digit + " true");
                Assert.Equal("1", Text(text));
            }
            // City2 wraps from 9 to 0, while the digits above wrap from 9 to 1.
            Run("SetPelak.City2ChangeValue false");
            Assert.Equal("9", Text("City2text"));
            Run("SetPelak.City2ChangeValue true");
            Assert.Equal("0", Text("City2text"));
        }

        [Fact]
        public void DiscardDefaultAndCarChangeReloadThePlate()
        {
            // City1 goes to 2 and is saved; the next change to 3 and the letter د are thrown away
            // by Discard, which restores 2 and the letter ن.
            Start("SetPelak.City1ChangeValue true", "SetPelak.SavePelak", "SetPelak.City1ChangeValue true", "SetPelak.SetHarf د", "SetPelak.Discard");
            Assert.Equal("2", Text("City1text"));
            Assert.Equal("ن", Text("Harf"));
            // Car 1 has no saved plate, so the menu shows digit 1 and car 1's default plate.
            Run("Menumanager.NextCar");
            Assert.Equal("1", Text("City1text"));
            Assert.True(Part(1, "DefultPelak").activeSelf);
            Run("Menumanager.PrevCar");
            Assert.Equal("2", Text("City1text"));
            Assert.True(Part(0, "CustomPelak").activeSelf);
            // ReturnToDefult shows the default plate and resets the menu digit to 1.
            Run("SetPelak.ReturnToDefult");
            Assert.True(Part(0, "DefultPelak").activeSelf);
            Assert.False(Part(0, "CustomPelak").activeSelf);
            Assert.Equal("1", Text("City1text"));
            // The saved value 2 stays in prefs after ReturnToDefult.
            Assert.Equal(2, PlayerPrefs.GetInt("City1value0"));
        }

        [Fact]
        public void SuspensionSliderSetsBothSpringsOfTheAxle()
        {
            // Each slider value is applied by its button to both springs of its axle.
            Start("carsuspen.FrontSlider 0.3", "carsuspen.FrontSuspention", "carsuspen.RearSlider 0.7", "carsuspen.RearSuspention");
            Assert.Equal(0.3f, Car(0).FrontRightWheelCollider.wheelCollider.suspensionSpring.targetPosition);
            Assert.Equal(0.3f, Car(0).FrontLeftWheelCollider.wheelCollider.suspensionSpring.targetPosition);
            Assert.Equal(0.7f, Car(0).RearLeftWheelCollider.wheelCollider.suspensionSpring.targetPosition);
            Assert.Equal(0.7f, Car(0).RearRightWheelCollider.wheelCollider.suspensionSpring.targetPosition);
        }

        [Fact]
        public void CamberSliderSetsTheCarsCamber()
        {
            // Applying camber must also leave sleepingRigid false.
            Start("CarCamber.FrontSlider 0.2", "CarCamber.FrontSuspention", "CarCamber.RearSlider 0.9", "CarCamber.RearSuspention");
            Assert.Equal(0.2f, Car(0).frontCamber);
            Assert.Equal(0.9f, Car(0).rearCamber);
            Assert.False(Car(0).sleepingRigid);
        }

        [Fact]
        public void SuspensionAndCamberDefaultAndComeBackPerCar()
        {
            // With no prefs, car 1 gets rear suspension 0.41 and front camber 0.55.
            Start("Menumanager.NextCar");
            Assert.Equal(0.41f, Car(1).RearLeftWheelCollider.wheelCollider.suspensionSpring.targetPosition);
            Assert.Equal(0.55f, Car(1).frontCamber);
            Run("Menumanager.PrevCar", "carsuspen.RearSlider 0.7", "carsuspen.RearSuspention", "CarCamber.FrontSlider 0.2", "CarCamber.FrontSuspention");
            // Car 0's changed rear suspension and front camber come back after the restart.
            Restart();
            Assert.Equal(0.7f, Car(0).RearLeftWheelCollider.wheelCollider.suspensionSpring.targetPosition);
            Assert.Equal(0.2f, Car(0).frontCamber);
            // The front suspension was not changed, so it keeps the 0.41 default, and the camber
            // slider is set back to the saved 0.2.
            Assert.Equal(0.41f, Car(0).FrontLeftWheelCollider.wheelCollider.suspensionSpring.targetPosition);
            Assert.Equal(0.2f, Find<CarCamber>().FrontSlider.value);
        }

        [Fact]
        public void ChosenCarIsTheOnlyOneInTheLevel()
        {
            // After SetCarID 2 and loading scene 1, the only car controller left is the one named
            // Pegu405.
            Start("Active.SetCarID 2", "Loading.LoadScreen 1", "wait 1");
            Assert.Equal(new[] { "Pegu405" }, Object.FindObjectsOfType<RCC_CarControllerV3>().Select(c => c.name));
        }

        [Fact]
        public void FourCarsStayLockedUnlessAllCarIs3()
        {
            // Each car has a lock overlay named with an L suffix and a Button; AllCar 2 keeps them
            // locked and 3 opens them after a restart.
            string[] cars = { "Xantia", "Peg405", "Samand", "L90" };
            PlayerPrefs.SetInt("AllCar", 2);
            Start();
            Assert.All(cars, c => Assert.True(Shown(c + "L") && !Obj(c).GetComponent<UnityEngine.UI.Button>().enabled));
            PlayerPrefs.SetInt("AllCar", 3);
            Restart();
            Assert.All(cars, c => Assert.True(!Shown(c + "L") && Obj(c).GetComponent<UnityEngine.UI.Button>().enabled));
        }

        [Fact]
        public void UnlocksChoosesAndLoadsALevel()
        {
            // Pause_menu true sets timeScale to 0 before the load starts.
            Start("MenuLevel.UnlockLevel 3", "MenuLevel.LevelSet 3", "Load_level.Pause_menu true");
            Assert.False(Shown("LevelLock3"));
            Assert.True(Obj("LevelButton3").GetComponent<UnityEngine.UI.Button>().enabled);
            Assert.False(Shown("LoadingScreenObj"));
            Assert.Equal(0, Time.timeScale);
            // LoadScreen shows the loading screen and sets timeScale back to 1.
            Run("Loading.LoadScreen 1");
            Assert.True(Shown("LoadingScreenObj"));
            Assert.Equal(1, Time.timeScale);
            // 0.02 s in, the loading slider is expected to read 0.3.
            Run("wait 0.02");
            Assert.Equal(0.3f, Find<Loading>().slider.value);
            // By 0.12 s scene 1 is active and LevelID holds the chosen level 3.
            Run("wait 0.1");
            Assert.Equal(1, PlayerLoop.ActiveScene);
            Assert.Equal(3, PlayerPrefs.GetInt("LevelID"));
        }

        [Fact]
        public void OnlyLevelZeroAndWonLevelsAreOpen()
        {
            // Level 0 is open and level 2 is locked with its button disabled from a fresh start.
            Start();
            Assert.False(Shown("LevelLock0"));
            Assert.True(Shown("LevelLock2"));
            Assert.False(Obj("LevelButton2").GetComponent<UnityEngine.UI.Button>().enabled);
            // Levell2 at 2 opens level 2 after a restart while level 1 stays locked, so each level
            // is opened by its own pref.
            PlayerPrefs.SetInt("Levell2", 2);
            Restart();
            Assert.False(Shown("LevelLock2"));
            Assert.True(Shown("LevelLock1"));
        }

        [Fact]
        public void MenuActionsReachTheDevice()
        {
            // URL_load, SendMail and Quit should each leave a line in PlayerLoop.DeviceLines;
            // lines starting with Toast are left out of the comparison.
            Start("Menumanager.URL_load https://example.com/game", "Menumanager.SendMail", "Menumanager.OnOffcancontroll",
                "Menumanager.OnOffEngine", "LoadCars.onchange", "Menumanager.downDestroy", "Menumanager.Quit");
            Assert.Equal(new[] { "OpenURL https://example.com/game", "OpenURL mailto:contact@studio.example?subject=&body=", "Quit" },
                PlayerLoop.DeviceLines.Where(l => !l.StartsWith("Toast")));
            // The toggles turned car control off, started the engine and showed the settings menu.
            Assert.False(Car(0).canControl);
            Assert.True(Car(0).engineRunning);
            Assert.True(Shown("settingmenu"));
        }

        [Fact]
        public void TogglesGoBackAndTheKeptObjectSurvivesALoad()
        {
            // Each toggle used twice goes back to its starting state.
            Start("Menumanager.OnOffEngine", "Menumanager.OnOffEngine", "LoadCars.onchange", "LoadCars.onchange");
            Assert.False(Car(0).engineRunning);
            Assert.False(Shown("settingmenu"));
            // After downDestroy and a load of scene 1, carsDestroy must still be found while no
            // object named Cars is left.
            Run("Menumanager.downDestroy", "Loading.LoadScreen 1", "wait 1");
            Assert.Equal(1, PlayerLoop.ActiveScene);
            Assert.True(Obj("carsDestroy"));
            Assert.DoesNotContain(PlayerLoop.AllObjects, g => g.name == "Cars");
        }
    }
}
