/// <summary>
/// FieldType enum
/// </summary>
public enum FieldType
{
    /// <summary>
    /// Search with QR code
    /// </summary>
    QR,
    /// <summary>
    /// Search with Vuforia
    /// </summary>
    VUFORIA,
    /// <summary>
    /// Triggered by its QR code alone
    /// </summary>
    TRIGGER
}
