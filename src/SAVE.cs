/// <summary>
/// The save file name, a binary file by its extension.
/// </summary>
static class SAVE
{
    public const string FILE = "l4dfps.bin";
}
