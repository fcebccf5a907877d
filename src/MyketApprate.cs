/*
 * Opens a store app's rating page for this game by building an Android VIEW intent through Unity's
 * Java bridge and starting it from the current Unity activity.
 */
using UnityEngine;

public class MyketApprate : MonoBehaviour
{
    public void SetRate()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        // These Intent setters return the Intent itself, so each call is typed as returning an
        // AndroidJavaObject and the result is ignored.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
        intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "iranapps://app/com.ElneTec.Shetop2?a=comment&r=5"));
        // Limits the intent so that only components of this package can handle the link.
        intentObject.Call<AndroidJavaObject>("setPackage", "ir.tgbs.android.iranapp");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
