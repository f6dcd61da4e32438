// Stand-in for the native sharing plug-in (namespace VoxelBusters.NativePlugins): no mail app or
// social network is here, so every service says it is there, and showing a share view prints what
// would be shared and reports it closed.
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eShareResult
    {
        CLOSED
    }

    public delegate void SharingCompletion(eShareResult result);

    public abstract class ShareView
    {
        internal bool screenShot;

        public void AttachScreenShot() => screenShot = true;

        internal abstract string Describe();
    }

    public class MailShareComposer : ShareView
    {
        public string Subject { get; set; }

        internal override string Describe() => "mail, subject: " + Subject;
    }

    public class FBShareComposer : ShareView
    {
        public string URL { get; set; }

        internal override string Describe() => "Facebook, address: " + URL;
    }

    public class ShareSheet : ShareView
    {
        internal override string Describe() => "share sheet";
    }

    public class Sharing
    {
        public bool IsMailServiceAvailable() => true;
        public bool IsFBShareServiceAvailable() => true;

        public void ShowView(ShareView view, SharingCompletion onCompletion)
        {
            Debug.Log("Share via " + view.Describe() + (view.screenShot ? ", screenshot attached" : ""));
            onCompletion(eShareResult.CLOSED);
        }
    }

    public class UI
    {
        public void SetPopoverPointAtLastTouchPosition()
        {
        }
    }

    public static class NPBinding
    {
        public static Sharing Sharing { get; } = new Sharing();
        public static UI UI { get; } = new UI();
    }
}
