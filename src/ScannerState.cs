/// <summary>
/// STOPPED is the default 0; QR_IMAGETARGET names both scan kinds together.
/// </summary>
public enum ScannerState
{
    STOPPED,
    QR,
    IMAGETARGET,
    QR_IMAGETARGET
}
