/*
 * Renders screenshotCamera into an offscreen texture of resWidth by resHeight and passes the
 * pixels to a callback. Before rendering it refreshes the ShareScreen's score and sprite, so the
 * capture shows current content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
    public Camera screenshotCamera;
    public int resWidth = 720;
    public int resHeight = 720;

    void Awake()
    {
        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        screenshotCamera.targetTexture = rt;
    }

    public void GetScreenshot(Action<Texture2D> callback) {
        StartCoroutine(CaptureScreenshot(callback));
    }

    private IEnumerator CaptureScreenshot(Action<Texture2D> callback) {
        // Waiting for the end of the frame lets rendering finish before pixels are read.
        yield return new WaitForEndOfFrame();

        ShareScreen share = FindObjectOfType<ShareScreen>();
        share.UpdateScreen();

        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        // The previous render texture is destroyed before being replaced, so each capture keeps
        // only one alive.
        Destroy(screenshotCamera.targetTexture);
        screenshotCamera.targetTexture = rt;

        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        screenshotCamera.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        RenderTexture.active = null;

        if (callback != null)
            callback(screenShot);

        // The texture is destroyed right after the callback, so the callback must use it before
        // returning.
        Destroy(screenShot);
    }
}
