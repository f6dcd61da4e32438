/*
 * Decodes QR codes from Vuforia camera frames and reports their text through the scanned event.
 * Start registers callbacks with VuforiaARController; once Vuforia starts, OnVuforiaStarted
 * schedules autofocus and requests RGB888 frames, and OnTrackableUpdate then takes a frame while
 * scannerEnabled is set. Decoding runs on a worker through Loom.RunAsync, with the decoding flag
 * allowing one decode at a time and dropping frames meanwhile; results return to the main thread
 * through Loom.QueueOnMainThread before the event fires. With scanNegativeQR set, pixel bytes are
 * inverted first.
 */
using UnityEngine;
using System.Collections;
using Vuforia;
using ZXing;

[AddComponentMenu("System/VuforiaQRScanner")]
public class VuforiaScanner : MonoBehaviour
{

    public delegate void EventHandler(string datamatrix);

    public event EventHandler scanned;

    /// <summary>
    /// One reader serves every decode; the decoding flag keeps calls to it from overlapping.
    /// </summary>
    private BarcodeReader barcodeReader = new BarcodeReader();
    /// <summary>
    /// Set on the main thread before a decode starts and cleared in the worker's finally block, so
    /// an exception during decoding still frees the scanner.
    /// </summary>
    private bool decoding = false;
    /// <summary>
    /// Holds whether the second SetFrameFormat call succeeded.
    /// </summary>
    private bool init = false;
    private float accumulator;
    private float waitTime = 0.25f;
    /// <summary>
    /// Set once Vuforia reports it has started; the resume path reconfigures the camera only when
    /// this is true.
    /// </summary>
    private bool mVuforiaStarted = false;
    public bool scannerEnabled;
    public bool scanNegativeQR;

    private void Start()
    {
        VuforiaARController.Instance.RegisterVuforiaStartedCallback(OnVuforiaStarted);
        VuforiaARController.Instance.RegisterTrackablesUpdatedCallback(OnTrackableUpdate);
    }

    private void OnVuforiaStarted()
    {
        mVuforiaStarted = true;

        StartCoroutine(SetAutofocus());
        // The format is first switched off and then on again; init records whether switching it on
        // succeeded.
        CameraDevice.Instance.SetFrameFormat(Image.PIXEL_FORMAT.RGB888, false);
        init = CameraDevice.Instance.SetFrameFormat(Image.PIXEL_FORMAT.RGB888, true);
    }

    void OnApplicationPause(bool pause)
    {
        // On resume, repeats the startup camera setup if Vuforia had already started.
        if (!pause)
        {
            Debug.Log("App resumed");

            if (mVuforiaStarted)
            {
                mVuforiaStarted = true;

                StartCoroutine(SetAutofocus());
                CameraDevice.Instance.SetFrameFormat(Image.PIXEL_FORMAT.RGB888, false);
                init = CameraDevice.Instance.SetFrameFormat(Image.PIXEL_FORMAT.RGB888, true);
            }
        }
    }

    /// <summary>
    /// Coroutine started by both setup paths; a failed focus-mode request is silent, and only
    /// success is logged.
    /// </summary>
    IEnumerator SetAutofocus()
    {
        yield return new WaitForSeconds(1f);

        // Set camera focus mode for vuforia
        if (CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO))
        {
            Debug.Log("Autofocus set");
        }
    }

    private void OnTrackableUpdate()
    {
        // Frames that arrive while a decode is running, or while scanning is off, are skipped
        // rather than queued.
        if (!decoding && scannerEnabled)
        {
            Image image = CameraDevice.Instance.GetCameraImage(Image.PIXEL_FORMAT.RGB888);

            // When no image is returned the frame is skipped and decoding stays false.
            if (image != null)
            {
                decoding = true;
                // The closure captures image, so the worker reads that frame's pixel buffer while
                // the main thread continues.
                Loom.RunAsync(() =>
                {
                    try
                    {
                        if (!scanNegativeQR)
                        {
                            // Pixels are read as RGB24, three bytes per pixel, using the buffer
                            // width and height.
                            Result data = barcodeReader.Decode(image.Pixels, image.BufferWidth, image.BufferHeight, RGBLuminanceSource.BitmapFormat.RGB24);

                            if (data != null)
                            {
                                // The event is raised on the main thread so handlers can use Unity
                                // objects.
                                Loom.QueueOnMainThread(() =>
                                {
                                    // Only QR_CODE results are reported; other barcode formats the
                                    // reader decodes are dropped.
                                    if (data.BarcodeFormat == BarcodeFormat.QR_CODE)
                                    {
                                        if (scanned != null)
                                        {
                                            scanned(data.Text);
                                        }
                                    }
                                });
                            }
                        }
                        else
                        {
                            // Inverting first turns light-on-dark codes into the dark-on-light
                            // form before decoding.
                            Result data = barcodeReader.Decode(InvertImage(image.Pixels), image.BufferWidth, image.BufferHeight, RGBLuminanceSource.BitmapFormat.RGB24);

                            if (data != null)
                            {
                                Loom.QueueOnMainThread(() =>
                                {
                                    if (data.BarcodeFormat == BarcodeFormat.QR_CODE)
                                    {
                                        if (scanned != null)
                                        {
                                            scanned(data.Text);
                                        }
                                    }
                                });
                            }
                        }

                    }
                    finally
                    {

                        decoding = false;
                    }
                });
            }
        }
    }

    /// <summary>
    /// Complements each byte, so every value v becomes 255 minus v; for example 16 becomes 239. The
    /// array passed in is modified and then returned.
    /// </summary>
    byte[] InvertImage(byte[] pixels)
    {
        for (int i = 0; i < pixels.Length; i++)
            pixels[i] = (byte) ~pixels[i];
        return pixels;
    }
}
