/// <summary>
/// Picture format to dump
/// </summary>
public enum IMGFormat
{
    Tga,    // Save pictures in TGA format
    Jpg     // Save pictures in JPG format
}
