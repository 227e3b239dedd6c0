/*
 * Takes a screenshot with chosen UI objects hidden and others shown, saves it as a PNG and,
 * outside the editor, hands it to the Android share sheet. share starts the coroutine only when no
 * run is in progress, and it sizes activeState to objectsToDisable for ShareScreenshot to fill;
 * calling the coroutine directly skips that setup. The coroutine swaps the objects, waits for
 * rendering, copies the screen, restores the objects, then encodes, writes and shares the image.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;

public class Share : MonoBehaviour {

    /// <summary>
    /// Blocks a second share until the running coroutine reaches its end.
    /// </summary>
    bool isProcessing = false;
    public GameObject[] objectsToDisable;
    public GameObject[] objectsToEnable;
    private List<bool> activeState;


    public void share() {
        if (!isProcessing) {
            activeState = new List<bool>();
            for (int i = 0; i < objectsToDisable.Length; i++) {
                activeState.Add(true);
            }

            StartCoroutine(ShareScreenshot());
        }

    }
    public IEnumerator ShareScreenshot() {
        isProcessing = true;

        // Disable all
        for (int i = 0; i < objectsToDisable.Length; i++) {
            // Only objects active in the hierarchy now are recorded as true and later re-enabled.
            activeState[i] = objectsToDisable[i].activeInHierarchy;
            objectsToDisable[i].SetActive(false);
        }

        foreach (GameObject o in objectsToEnable) {
            o.SetActive(true);
        }

        // wait for graphics to render
        yield return new WaitForEndOfFrame();

        // create the texture
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        // put buffer into texture
        screenTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        // The pixels were read after WaitForEndOfFrame, when the frame with the swapped objects
        // was fully rendered; Apply uploads them to the texture.
        screenTexture.Apply();

        foreach (GameObject o in objectsToEnable) {
            o.SetActive(false);
        }

        for (int i = 0; i < objectsToDisable.Length; i++) {
            if (activeState[i]) {
                objectsToDisable[i].SetActive(true);
            }
        }

        // One more frame passes, so the restored objects are drawn before the encode and the file
        // write.
        yield return new WaitForEndOfFrame();

        // encode the texture to a PNG byte[]
        byte[] dataToSave = screenTexture.EncodeToPNG();
        // The texture is freed as soon as the PNG bytes exist.
        Destroy(screenTexture);

        // save the image
        string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        // The file is named after the current local time to the second, in the app's persistent
        // data folder, so two shares within one second write the same file.
        File.WriteAllBytes(destination, dataToSave);

        // block to open the file and share it ------------START 

        if (!Application.isEditor) {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            //        creating the Java class file(for the Uri)
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

            //        putting your Uri and data in the intent
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            // The text extra carries the local player's total experience.
            intentObject.Call<AndroidJavaObject>("putExtra",
            intentClass.GetStatic<string>("EXTRA_TEXT"), "My score on #armorio: " + GameManager.instance.myPlayer.myStats.totalExp + " https://game.example/share");

            //        setting the type of file to be shared
            intentObject.Call<AndroidJavaObject>("setType", "image/png");


            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // The current Unity activity starts the intent, and the flag below clears without
            // waiting for the user.
            currentActivity.Call("startActivity", intentObject);
        }

        // end -------------
        isProcessing = false;

    }
}
