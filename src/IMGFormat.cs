/// Image file format.
public enum IMGFormat {
    /// <summary>
    /// Values are explicit, so reordering members keeps their numbers.
    /// </summary>
    Tga = 0,
    Jpg = 1,
}
