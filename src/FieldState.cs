/// <summary>
/// FieldState enum
/// </summary>
public enum FieldState
{
    /// <summary>
    /// Search for content
    /// </summary>
    FIELD_SEARCH,
    /// <summary>
    /// Content displayed
    /// </summary>
    CONTENT_SEARCH
}
