/*
 * Shares an install message through Android's share sheet. ShareGame starts a coroutine that
 * builds a plain-text ACTION_SEND intent with a subject, title and body, then asks Unity's current
 * activity to start it. It goes through Android Java interop, so it targets Android builds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GeneralSharing : MonoBehaviour
{
    // share the game link with other apps
    public void ShareGame() {
        StartCoroutine(ShareAndroidText());
    }

    IEnumerator ShareAndroidText() {
        yield return new WaitForEndOfFrame();


        // java class
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        // full fill java content
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        // set some attributes
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        // Each Intent setter returns the intent itself, so Call<AndroidJavaObject> is used and the
        // returned reference is ignored.
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Enjoy \"Dots & Boxes Glow\"");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Dots & Boxes Glow");
        // The body ends with a store link built from Application.identifier, so it points to the
        // running app's own package.
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Dots & Boxes Glow is awesome game.\nInstall from here\n"
                                            + "https://play.google.com/store/apps/details?id=" + Application.identifier);

        // unity object
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        // unity current activity
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // start an new activity
        currentActivity.Call("startActivity", intentObject);
    }
}
