/*
 * Applies torch and focus settings to the Vuforia camera one second after start or resume, and
 * switches between front and back cameras by stopping, deinitialising and reinitialising the
 * camera. A switch ends by calling OnVuforiaStarted, so the stored flash and focus values are
 * applied again to the new camera. An optional overlay object stays visible while the switch runs.
 */
using System.Collections;
using UnityEngine;

public class ARSetups : MonoBehaviour
{
    [Header("Vuforia camera setups")]
    public bool flashLight;
    public Vuforia.CameraDevice.FocusMode focusMode;

    [Header("Camera change setups")]
    public bool isFrontCameraMirrored;
    public GameObject cameraChangePicture;

    private bool isVuforiaStarted;

    public void Start()
    {
        OnVuforiaStarted();
    }

    public void SwapFlashLight()
    {
        flashLight = !flashLight;
        Vuforia.CameraDevice.Instance.SetFlashTorchMode(flashLight);
    }

    public void ChangeCamera(bool isFrontCamera)
    {
        // Cancels any switch or settings coroutine still pending on this component, so a later
        // switch replaces an unfinished one instead of running beside it.
        StopAllCoroutines();
        // Mirroring applies only to the front camera, and only when isFrontCameraMirrored is set.
        StartCoroutine(RestartCamera(isFrontCamera, isFrontCamera && isFrontCameraMirrored));
    }

    private void OnVuforiaStarted()
    {
        isVuforiaStarted = true;
        StartCoroutine(SetCameraSetups());
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            if (isVuforiaStarted)
            {
                StartCoroutine(SetCameraSetups());
            }
        }
    }

    IEnumerator SetCameraSetups()
    {
        yield return new WaitForSeconds(1);

        Vuforia.CameraDevice.Instance.SetFlashTorchMode(flashLight);
        Vuforia.CameraDevice.Instance.SetFocusMode(focusMode);
    }

    IEnumerator RestartCamera(bool isFront, bool isMiror)
    {
        if (cameraChangePicture)
        {
            cameraChangePicture.SetActive(true);
            // The one-frame yield lets the overlay render before the camera stops.
            yield return null;
        }
        Vuforia.CameraDevice.Instance.Stop();
        Vuforia.CameraDevice.Instance.Deinit();
        yield return null;

        var renderConfig = Vuforia.VuforiaRenderer.Instance.GetVideoBackgroundConfig();
        renderConfig.reflection = isMiror ? Vuforia.VuforiaRenderer.VideoBackgroundReflection.ON : Vuforia.VuforiaRenderer.VideoBackgroundReflection.OFF;
        Vuforia.VuforiaRenderer.Instance.SetVideoBackgroundConfig(renderConfig);

        Vuforia.CameraDevice.Instance.Init(isFront ? Vuforia.CameraDevice.CameraDirection.CAMERA_FRONT : Vuforia.CameraDevice.CameraDirection.CAMERA_BACK);

        Vuforia.CameraDevice.Instance.Start();
        if (cameraChangePicture)
        {
            yield return new WaitForSeconds(1f);

            cameraChangePicture.SetActive(false);
        }
        OnVuforiaStarted();
    }
}
