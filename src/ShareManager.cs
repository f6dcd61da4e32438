/*
 * Opens native share views through NPBinding: email with a screenshot, a Facebook link, or a
 * general share sheet with a screenshot. Each path passes OnFinishedSharing as the completion
 * callback, which shows panelShareFinished when it is assigned.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class ShareManager : MonoBehaviour
{

    public GameObject panelShareFinished;

    public void ShareViaEmail()
    {
        // When no mail service is available the method returns with no feedback.
        if (NPBinding.Sharing.IsMailServiceAvailable())
        {
            MailShareComposer _mailCompose = new MailShareComposer();
            _mailCompose.Subject = "Sample email";
            _mailCompose.AttachScreenShot();

            NPBinding.Sharing.ShowView(_mailCompose, OnFinishedSharing);
        }
    }

    public void ShareViaFB()
    {
        if (NPBinding.Sharing.IsFBShareServiceAvailable())
        {

            FBShareComposer _shareComposer = new FBShareComposer();
            // The shared link ends with Config.DEFAULT_LANGUAGE appended to the base address.
            _shareComposer.URL = "https://campaign-site.example/" + Config.DEFAULT_LANGUAGE;

            NPBinding.Sharing.ShowView(_shareComposer, OnFinishedSharing);
        }
    }

    public void ShareViaShareSheet()
    {
        ShareSheet _shareSheet = new ShareSheet();
        _shareSheet.AttachScreenShot();
        // Anchors the view's popover to the last touch point before it is shown.
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(_shareSheet, OnFinishedSharing);
    }

    /// <summary>
    /// The result is ignored, so the panel appears for any outcome the callback reports.
    /// </summary>
    private void OnFinishedSharing(eShareResult _result)
    {
        // Unity's bool conversion is false for an unassigned or destroyed GameObject, so that case
        // is skipped.
        if (panelShareFinished)
        {
            panelShareFinished.SetActive(true);
        }
    }
}
