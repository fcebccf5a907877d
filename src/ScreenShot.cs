/*
 * Captures the screen, or a poster image bundled with the game, and hands it to the Android share
 * sheet through Java interop. For screenshots, ShootingCoroutine runs the steps in a fixed order:
 * delete any stale temporary capture, capture at the end of the frame, play a shutter sound, poll
 * until the file exists and is no longer held open, move it to a timestamped name under
 * androidStoragePath, ask the media scanner to index it, then open a send chooser. The referral
 * path instead copies poster.jpg from streaming assets into persistentDataPath and shares that
 * copy. The sound, album and share steps call Android Java classes.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShot : MonoBehaviour
{
    /// <summary>
    /// Set by CopyReagentPoster and read only afterwards by ShareReagentRequestHandler, so it stays
    /// null until a copy has run.
    /// </summary>
    string persistentPosterPath;
    string streamingAssetPosterPath;
    
    /// <summary>
    /// Passed as a relative name to ScreenCapture and also joined with persistentDataPath by
    /// TemporaryScreenshotPath. The polling in WaitCaptureCompletion works only while both refer to
    /// the same file.
    /// </summary>
    public string temporaryFileName = "2ndGearTraffic.png";
    /// <summary>
    /// Destination directory for finished screenshots; MoveToExternalStorage creates it when it is
    /// missing.
    /// </summary>
    public string androidStoragePath = "/mnt/sdcard/Pictures/2ndGearTraffic";

    string Timestamp
    {
        get
        {
            return System.DateTime.Now.ToString("yyyy-MMdd-HHmm-ss-fff");
        }
    }
    
    string TemporaryScreenshotPath
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, temporaryFileName);
        }
    }
    
    public void ShareFriendReagent()
    {
        StartCoroutine(ShareReagentRequestHandler());
    }

    IEnumerator ShareReagentRequestHandler()
    {
        // The share intent points at the copied file, so sharing waits for the whole copy,
        // including its short trailing pause.
        yield return StartCoroutine(CopyReagentPoster());
        string _shareText = "سلام\nاین بازی حرف نداره. حتما دانلودش کن؛ کد معرفی زیر رو هم وارد کن تا هر دوتامون جایزه بگیریم.\nکد معرفی: \n\nلینک دانلود بازی:\nhttp://traffic-download.example/traffic/getSecondGearTraffic.php?ad=R-";
        Share(_shareText, persistentPosterPath, string.Empty, string.Empty);
    }

    IEnumerator CopyReagentPoster()
    {
        persistentPosterPath = Path.Combine(Application.persistentDataPath, "poster.jpg");
        streamingAssetPosterPath = Path.Combine(Application.streamingAssetsPath, "poster.jpg");

        // On Android, streaming assets sit inside the package and cannot be read with File, so
        // they are fetched through WWW and written out; WriteAllBytes replaces any earlier copy.
        // On platforms not listed here nothing is copied, but both paths are still set.
        if (Application.platform == RuntimePlatform.Android)
        {

            WWW www = new WWW(streamingAssetPosterPath);
            yield return www;

            File.WriteAllBytes(persistentPosterPath, www.bytes);
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            WWW www = new WWW(streamingAssetPosterPath);
            yield return www;

            File.WriteAllBytes(persistentPosterPath, www.bytes);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // File.Copy without the overwrite flag throws when the target exists, so the old copy
            // is deleted first.
            if (File.Exists(persistentPosterPath))
            {
                File.Delete(persistentPosterPath);
            }
            File.Copy(streamingAssetPosterPath, persistentPosterPath);
        }

        yield return new WaitForSeconds(0.1f);
    }

    public void ShareRecord()
    {
        StartCoroutine(StartShootingHandler("record.png", "رکورد جدید من در بازی دنده دو : ترافیک رو ببین\nلینک دانلود بازی:\nhttp://traffic-download.example/traffic/getSecondGearTraffic.php?ad=ShareRecord"));
    }

    IEnumerator StartShootingHandler(string shotPath, string message)
    {
        // Defers the capture by one frame before starting it; ShareGarage calls StartShooting
        // directly and skips this wait.
        yield return null;
        StartShooting(shotPath, message);
    }

    public void ShareProfile()
    {
        StartCoroutine(StartShootingHandler("profile.png", "پروفایل من در بازی دنده دو : ترافیک رو ببین\nلینک دانلود بازی:\nhttp://traffic-download.example/traffic/getSecondGearTraffic.php?ad=ShareProfile"));
    }

    public void ShareGarage()
    {
        StartShooting("garage.png", "ماشین جدید من در بازی دنده دو : ترافیک رو ببین\nلینک دانلود بازی:\nhttp://traffic-download.example/traffic/getSecondGearTraffic.php?ad=ShareGarage");
    }

    public void StartShooting(string shotPath, string message)
    {
        StartCoroutine(ShootingCoroutine(shotPath, message));
    }

    IEnumerator CaptureShot(string shotName)
    {
        yield return new WaitForEndOfFrame();
    }

    IEnumerator ShootingCoroutine(string shotPath, string message)
    {
        yield return StartCoroutine(TakeTemporaryScreenshot(shotPath));
        PlayShutterSound();

        // MoveToExternalStorage needs the finished file, so the move waits until the capture has
        // been written and released.
        yield return StartCoroutine(WaitCaptureCompletion());

        string destPath = MoveToExternalStorage();
        AddToAlbum(destPath);

        Share(message, destPath, string.Empty, string.Empty);
    }

    /// <summary>
    /// Tries an exclusive read-write open. An IOException means another handle still holds the
    /// file, for example while the capture is being written, and gives true. Other exception types
    /// are not caught and propagate. The finally block closes the stream after a successful open,
    /// so the check does not itself leave the file locked.
    /// </summary>
    bool CheckFileInUse(string filePath)
    {
        System.IO.FileStream stream = null;
        try
        {
            stream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
        }
        catch (System.IO.IOException)
        {
            return true;
        }
        finally
        {
            if (stream != null)
                stream.Close();
        }
        return false;
    }

    IEnumerator TakeTemporaryScreenshot(string shotPath)
    {
        // Removes a leftover capture first; otherwise WaitCaptureCompletion would find the old
        // file at once and move it before the new one is written.
        if (File.Exists(TemporaryScreenshotPath))
        {
            File.Delete(TemporaryScreenshotPath);
        }

        // Waiting for the end of the frame lets the capture include everything rendered in that
        // frame, UI included.
        yield return new WaitForEndOfFrame();
        // Given a relative name on mobile players, Unity writes under persistentDataPath, the
        // location TemporaryScreenshotPath points at.
        ScreenCapture.CaptureScreenshot(temporaryFileName);
    }

    void PlayShutterSound()
    {
        // Plays the system shutter click through Android's MediaActionSound class.
        AndroidJavaObject sound = new AndroidJavaObject("android.media.MediaActionSound");
        sound.Call("play", sound.GetStatic<int>("SHUTTER_CLICK"));
    }

    /// <summary>
    /// The capture is written asynchronously, so this polls: a 0.1 s pause, then one frame at a
    /// time until the file appears, another 0.1 s pause, then one frame at a time until
    /// CheckFileInUse reports it free. Neither loop has a time limit, so the coroutine keeps
    /// waiting for as long as the file is missing or held.
    /// </summary>
    IEnumerator WaitCaptureCompletion()
    {
        yield return new WaitForSeconds(0.1f);

        while (File.Exists(TemporaryScreenshotPath) == false)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        while (CheckFileInUse(TemporaryScreenshotPath))
        {
            yield return null;
        }
    }

    string MoveToExternalStorage()
    {
        if (Directory.Exists(androidStoragePath) == false)
        {
            Directory.CreateDirectory(androidStoragePath);
        }
        // Timestamp "yyyy-MMdd-HHmm-ss-fff" gives names like 2ndGearTraffic2024-0315-1432-07-153.png,
        // so two shares a moment apart get names of their own.
        string externalPath = Path.Combine(androidStoragePath, "2ndGearTraffic" + Timestamp + ".png");
        // After the move the temporary file no longer exists, so the next capture starts with that
        // name free.
        File.Move(TemporaryScreenshotPath, externalPath);
        return externalPath;
    }

    void AddToAlbum(string filePath)
    {
        //http://forum.unity3d.com/threads/android-save-picture-to-gallery.517953/
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        // Sends a media-scanner broadcast with a file: URI so that the moved image is indexed and
        // shows up in the device gallery.
        string ACTION_MEDIA_SCANNER_SCAN_FILE = intentClass.GetStatic<string>("ACTION_MEDIA_SCANNER_SCAN_FILE");
        AndroidJavaObject mediaIntent = new AndroidJavaObject("android.content.Intent", ACTION_MEDIA_SCANNER_SCAN_FILE);

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", "file:" + filePath);
        mediaIntent.Call<AndroidJavaObject>("setData", uri);

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("sendBroadcast", mediaIntent);
    }

    // http://answers.unity3d.com/questions/594776/share-and-open-any-applicationapk-from-unity-game.html
    public void Share(string shareText, string imagePath, string url, string subject = "")
    {
        // Builds an ACTION_SEND intent carrying the image as EXTRA_STREAM and the message as
        // EXTRA_TEXT, wraps it in a chooser titled with subject, and starts it from Unity's
        // current activity.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        // The MIME type comes from the extension: the poster.jpg path gives image/jpeg, each .png
        // capture gives image/png, and any other ending also falls back to image/png.
        intentObject.Call<AndroidJavaObject>("setType", imagePath.EndsWith(".jpg") ? "image/jpeg" : "image/png");

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

        
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        //override the default chooser dialog title
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
        currentActivity.Call("startActivity", jChooser);
    }

    IEnumerator CompleteShareIOS(string imagePath, string shareText)
    {
        yield return null;
    }
}
