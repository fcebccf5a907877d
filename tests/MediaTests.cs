/*
 * Covers the store rating link, music players, screenshot sharing, camera controllers and ambient
 * sound by running commands and reading what they leave behind. PlayerLoop records Android
 * platform calls as text lines, and the Android property keeps only the lines starting with
 * android, so a test can count them and compare them in order. Device-music tests run inside
 * WithMusic, which creates a Music folder under Data and moves the working directory so the game's
 * relative path resolves there. Camera tests feed drags or two touches and compare angles and
 * distances after frames of 0.02 s.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MediaTests : GameTest
    {

        /// <summary>
        /// Filters afresh on each read, so it includes every line recorded up to that point.
        /// </summary>
        static string[] Android { get { return PlayerLoop.DeviceLines.Where(l => l.StartsWith("android")).ToArray(); } }

        [Fact]
        public void RateSendsTheStoresViewIntent()
        {
            // Rating produces exactly one VIEW intent, which carries the store package and the
            // rating request in its data.
            Start("MyketApprate.SetRate");
            Assert.Equal("android.app.Activity.startActivity {action=android.intent.action.VIEW, data=iranapps://app/com.ElneTec.Shetop2?a=comment&r=5, package=ir.tgbs.android.iranapp}",
                Assert.Single(Android));
        }

        [Fact]
        public void MusicPlaysTheTracksInTurnAndWraps()
        {
            // Just before Track0's 20 s length ends, the slider reads about 19.92 at volume 0.24;
            // 0.2 s later, 19.92 + 0.2 = 20.12, so Track1 (30 s) has begun and shows the 0.12 s
            // past Track0's end. After Track2, the order wraps back to Track0.
            Start("wait 19.9");
            MusicPlayer player = Find<MusicPlayer>();
            AudioSource audio = player.GetComponent<AudioSource>();
            Assert.Equal(("Track0", true, 0.24f, 20f), (audio.clip.name, audio.isPlaying, audio.volume, player.MusicLength.maxValue));
            Assert.Equal(19.92f, player.MusicLength.value, 0.01f);
            Run("wait 0.2");
            Assert.Equal(("Track1", true, 30f), (audio.clip.name, audio.isPlaying, player.MusicLength.maxValue));
            Assert.Equal(0.12f, player.MusicLength.value, 0.01f);
            Run("wait 30");
            Assert.Equal("Track2", audio.clip.name);
            Run("wait 40");
            Assert.Equal("Track0", audio.clip.name);
        }

        [Fact]
        public void StepsWrapPauseAndVolumeAreKeptAndThePanelOpens()
        {
            // From Track0, a step of -1 wraps to Track2, the last of the three, and +1 wraps back
            // to Track0; OpenClose true sets the animator's Open flag.
            Start("MusicPlayer.StartAudio -1");
            MusicPlayer player = Find<MusicPlayer>();
            Assert.Equal("Track2", player.GetComponent<AudioSource>().clip.name);
            Run("MusicPlayer.StartAudio 1", "MusicPlayer.OpenClose true");
            Assert.Equal("Track0", player.GetComponent<AudioSource>().clip.name);
            Assert.True(player.anim.GetBool("Open"));
            // AudioVolume pushes the slider value to the source. After StopAudio and a restart,
            // Track0 is loaded but stopped, with both the volume and the slider at 0.7, so volume
            // and stop state carry across restarts.
            player.VolumeChange.value = 0.7f;
            Run("MusicPlayer.AudioVolume", "MusicPlayer.StopAudio", "wait 1");
            Assert.False(player.GetComponent<AudioSource>().isPlaying);
            Restart("wait 1");
            player = Find<MusicPlayer>();
            AudioSource audio = player.GetComponent<AudioSource>();
            Assert.Equal(("Track0", false, 0.7f, 0.7f), (audio.clip.name, audio.isPlaying, audio.volume, player.VolumeChange.value));
        }

        /// <summary>
        /// A 417-byte block made of 4 header bytes and 413 zeros, repeated to build audio files of
        /// a chosen length.
        /// </summary>
        static readonly byte[] Mp3Frame = new byte[] { 0xFF, 0xFB, 0x90, 0 }.Concat(new byte[413]).ToArray();

        /// <summary>Runs the test from a folder deep enough that the game's relative Music path lands in Data.</summary>
        void WithMusic(Action<string> test)
        {
            string music = Path.Combine(Data, "storage", "emulated", "0", "Music"), deep = Path.Combine(Data, "a", "b", "c", "d"), cwd = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(music);
            Directory.CreateDirectory(deep);
            // The working directory is shared by the whole process, so the finally block puts it
            // back even when the test fails.
            Directory.SetCurrentDirectory(deep);
            try
            {
                test(music);
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }
        }

        static void Mp3(string folder, string name, int frames)
        {
            // For example, 39 copies make a 16,263-byte file and 77 copies make 32,109 bytes.
            File.WriteAllBytes(Path.Combine(folder, name), Enumerable.Repeat(Mp3Frame, frames).SelectMany(f => f).ToArray());
        }

        [Fact]
        public void DeviceMusicPlaysTheFilesOfTheMusicFolder()
        {
            WithMusic(music =>
            {
                Mp3(music, "a.mp3", 39);
                Mp3(music, "b.mp3", 77);
                // File order is not assumed: the names are compared after sorting, and the
                // player's own order then drives the checks. Next and Back wrap over the two
                // files.
                Start("click Next");
                MusicPlayer3 player = Find<MusicPlayer3>();
                string[] names = player.clips.Select(c => c.name).ToArray();
                Assert.Equal(new[] { "a.mp3", "b.mp3" }, names.OrderBy(n => n));
                // Reports the shown name only while the source is playing.
                Func<string> playing = () => player.source.isPlaying ? player.NameMusic.text : "paused";
                Assert.Equal(names[0], playing());
                Run("click Next");
                Assert.Equal(names[1], playing());
                Run("click Next");
                Assert.Equal(names[0], playing());
                Run("click Back");
                Assert.Equal(names[1], playing());
                // Pausing shows the Play button; 2.2 s after Play, playback has moved on to
                // names[0].
                Run("click Pause");
                Assert.Equal("paused", playing());
                Assert.True(player.PlayBtn.activeSelf);
                Run("click Play", "wait 2.2");
                Assert.Equal(names[0], playing());
            });
        }

        [Fact]
        public void NoFilesPlayNothingAndAtMostTenAreLoaded()
        {
            WithMusic(music =>
            {
                // With an empty folder, Play starts nothing. After a restart with twelve mp3 files
                // and one text file, ten clips are loaded and Play works.
                Start("click Play", "wait 1");
                Assert.False(Find<MusicPlayer3>().source.isPlaying);
                for (int i = 0; i < 12; i++)
                    Mp3(music, "t" + i + ".mp3", 39);
                Mp3(music, "notes.txt", 39);
                Restart("click Play", "wait 1");
                Assert.Equal(10, Find<MusicPlayer3>().clips.Count);
                Assert.True(Find<MusicPlayer3>().source.isPlaying);
            });
        }

        [Fact]
        public void ShareRecordCapturesMovesAndSharesTheShot()
        {
            // Sharing a record saves one png into Pictures, named 2ndGearTraffic followed by
            // groups of digits, and leaves no 2ndGearTraffic.png in Data.
            Start("ScreenShot.ShareRecord", "wait 0.5");
            string shot = Assert.Single(Directory.GetFiles(Path.Combine(Data, "Pictures")));
            Assert.Matches(@"2ndGearTraffic\d{4}-\d{4}-\d{4}-\d{2}-\d{3}\.png$", shot);
            byte[] png = File.ReadAllBytes(shot);
            // Compares the first four bytes and bytes 16 to 23 of the saved file.
            Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 5, 0, 0, 0, 2, 208 }, png.Take(4).Concat(png.Skip(16).Take(8)));
            Assert.False(File.Exists(Path.Combine(Data, "2ndGearTraffic.png")));
            // Exactly three platform calls follow, in order: a MediaActionSound play, a media-scan
            // broadcast for the saved path, and a chooser wrapping a png SEND intent whose stream
            // is that same path.
            string[] lines = Android;
            Assert.Equal(3, lines.Length);
            Assert.Equal("android.media.MediaActionSound.play 0", lines[0]);
            Assert.Equal("android.app.Activity.sendBroadcast {action=android.intent.action.MEDIA_SCANNER_SCAN_FILE, data=file:" + shot + "}", lines[1]);
            Assert.StartsWith("android.app.Activity.startActivity {action=android.intent.action.CHOOSER, title=, intent={action=android.intent.action.SEND, type=image/png, extra android.intent.extra.STREAM=file://"
                + shot + ", extra android.intent.extra.TEXT=رکورد جدید من", lines[2]);
            Assert.EndsWith("ad=ShareRecord}}", lines[2]);
        }

        [Fact]
        public void ShareFriendReagentSendsTheInvitation()
        {
            // Inviting a friend sends a single chooser with a jpeg SEND intent pointing at
            // poster.jpg in Data.
            Start("ScreenShot.ShareFriendReagent", "wait 0.2");
            string line = Assert.Single(Android);
            Assert.StartsWith("android.app.Activity.startActivity {action=android.intent.action.CHOOSER, title=, intent={action=android.intent.action.SEND, type=image/jpeg, extra android.intent.extra.STREAM=file://"
                + Path.Combine(Data, "poster.jpg") + ", extra android.intent.extra.TEXT=سلام\n", line);
            Assert.EndsWith("ad=R-}}", line);
        }

        [Fact]
        public void GarageCameraOrbitsOnDragAndByItselfWhenIdle()
        {
            // A drag of 5 turns the orbit camera to yaw 10.1 at radius 5 around the origin.
            Start("drag 5 0");
            Transform cam = Camera.main.transform;
            Assert.Equal(10.1f, cam.eulerAngles.y, 0.01f);
            Assert.Equal(5f, cam.position.magnitude, 0.001f);
            // After 7.9 s idle the camera orbits on its own: one 0.02 s frame adds 0.08 degrees,
            // which is 4 degrees per second, while it keeps radius 5 and faces the origin.
            Run("wait 7.9");
            float yaw = cam.eulerAngles.y;
            Run("wait 0.02");
            Assert.Equal(0.08f, cam.eulerAngles.y - yaw, 0.002f);
            Assert.Equal(5f, cam.position.magnitude, 0.001f);
            Assert.True(Vector3.Dot(cam.forward, -cam.position.normalized) > 0.9999f);
            yaw = cam.eulerAngles.y;
            // A new drag of 5 again adds about 10 degrees on top of the idle orbit.
            Run("drag 5 0");
            Assert.Equal(10f, cam.eulerAngles.y - yaw, 0.2f);
        }

        /// <summary>
        /// Two touches 200 px apart each move by spread along x, away from each other when spread
        /// is positive, and are held for two frames.
        /// </summary>
        void Pinch(float spread)
        {
            Input.touches = new[]
            {
                new Touch { position = new Vector2(500, 300), deltaPosition = new Vector2(-spread, 0) },
                new Touch { position = new Vector2(700, 300), deltaPosition = new Vector2(spread, 0) }
            };
            Run("wait 0.02", "wait 0.02");
        }

        [Fact]
        public void PinchKeepsTheGarageCameraDistanceWithinItsLimits()
        {
            Start("drag 0 0");
            DragMouseOrbit orbit = Find<DragMouseOrbit>();
            // An outward pinch with the default limits leaves GlobalDistance at 10 and the camera
            // at radius 10.
            Pinch(50);
            Assert.Equal(10f, orbit.GlobalDistance);
            Assert.Equal(10f, orbit.transform.position.magnitude, 0.001f);
            // Narrowing the limits to 3 to 6 pulls the distance down to the new maximum of 6; the
            // outward pinch from there lowers it by 2, to 4.
            orbit.distanceMin = 3;
            orbit.distanceMax = 6;
            Pinch(-50);
            Assert.Equal(6f, orbit.GlobalDistance);
            Pinch(50);
            Assert.Equal(4f, orbit.GlobalDistance, 0.001f);
        }

        [Fact]
        public void DragOnTheCarTurnsTheLevelCameraAroundIt()
        {
            Start(Level(0));
            // Dragging 10 sets both orbit angles to 10; after 1 s the camera's yaw is between 9
            // and 10, and it sits 8 to 10 above the pivot, looking at it.
            Run("drag 10 0", "wait 1");
            CarCamera camera = Find<CarCamera>();
            Assert.Equal((10f, 10f), (camera.x, camera.y));
            Assert.InRange(camera.transform.eulerAngles.y, 9f, 10f);
            Assert.InRange(camera.transform.position.y - camera.PivotCam.position.y, 8f, 10f);
            Assert.True(Vector3.Dot(camera.transform.forward, (camera.PivotCam.position - camera.transform.position).normalized) > 0.9999f);
        }

        [Fact]
        public void SwitchCameraTogglesViewsAndFieldOfViewFollowsSpeed()
        {
            Start(Level(0));
            CarCamera camera = Find<CarCamera>();
            // SwitchCamera toggles between Top_View, which looks straight down from a 0.1
            // distance, and Prespective_View; each view sets its own offset, distance and angle
            // limits and resets the orbit angles.
            Run("CarCamera.SwitchCamera", "wait 2");
            Assert.Equal(("Top_View", 0f, .1f, .1f, 5f, 12f, 12f, 0f), (camera.CamraState, camera.OffsetCamY, camera.minDistance, camera.maxDistance, camera.yMinLimit, camera.yMaxLimit, camera.y, camera.x));
            Assert.InRange(camera.transform.eulerAngles.x, 89f, 90f);
            Run("CarCamera.SwitchCamera");
            Assert.Equal(("Prespective_View", 1f, 5f, 7f, 0f, 8f, 2f, 0f), (camera.CamraState, camera.OffsetCamY, camera.minDistance, camera.maxDistance, camera.yMinLimit, camera.yMaxLimit, camera.y, camera.x));
            Camera view = camera.GetComponent<Camera>();
            // Field of view follows drive speed: 0, 90 and 180 give 50, 60 and 70 degrees, which
            // is 10 degrees per 90 units of speed.
            Run("drive 90");
            Assert.Equal(60f, view.fieldOfView, 0.01f);
            Run("drive 180");
            Assert.Equal(70f, view.fieldOfView);
            Run("drive 0");
            Assert.Equal(50f, view.fieldOfView);
        }

        [Fact]
        public void GameplayCameraOrbitsAndCameraPositionEasesTowardItsView()
        {
            Start(Level(0));
            CameraGameplay orbit = Find<CameraGameplay>();
            // A drag of 10 turns the gameplay orbit to yaw 20, and the camera stays 5 from its
            // target.
            Run("drag 10 0");
            Assert.Equal(20f, orbit.transform.eulerAngles.y, 0.01f);
            Assert.Equal(5f, Vector3.Distance(orbit.transform.position, orbit.target.position), 0.001f);
            cameraPosition view = Find<cameraPosition>();
            Vector3 from = view.transform.position;
            // SetTransform takes one Lerp step of 0.02 times tractionSpeed toward the view point
            // and turns to face look.
            Run("cameraPosition.SetTransform");
            Assert.True(Vector3.Lerp(from, view.view.position, 0.02f * view.tractionSpeed) == view.transform.position);
            Assert.True(Vector3.Dot(view.transform.forward, (view.look.position - view.transform.position).normalized) > 0.9999f);
        }

        [Fact]
        public void AmbienceRingsEveryThreeToTenSecondsAndThePropTurns()
        {
            Start(Level(0));
            // 1500 frames of 0.02 s cover 30 s; lastOneShot is cleared before each frame, so a
            // non-null value means a clip rang during that frame.
            AudioSource sound = Find<MatsuriSoundController>().GetComponent<AudioSource>();
            Transform prop = Find<RotateProp>().transform;
            float yaw = prop.eulerAngles.y;
            List<float> rings = new List<float>();
            for (int i = 0; i < 1500; i++)
            {
                sound.lastOneShot = null;
                Run("wait 0.02");
                if (sound.lastOneShot != null)
                {
                    Assert.Matches("^Matsuri[0-3]$", sound.lastOneShot.name);
                    rings.Add(Time.time);
                }
                // After 50 frames, which is 1 s, the prop has turned 50 degrees toward negative
                // yaw; adding 360 before % 360 keeps the difference positive across the wrap.
                if (i == 49)
                    Assert.Equal(50f, (yaw - prop.eulerAngles.y + 360) % 360, 0.01f);
            }
            Assert.True(rings.Count >= 2);
            // Gaps between rings must stay between 3 s and 10.05 s, the extra 0.05 allowing for
            // frame steps.
            for (int i = 1; i < rings.Count; i++)
                Assert.InRange(rings[i] - rings[i - 1], 3f, 10.05f);
        }
    }
}
