/// <summary>
/// Screen width and height plus a flag for changing the resolution.
/// </summary>
public struct Resolution
{
    public int nWidth;
    public int nHeight;
    public bool bChangeResolution;
}
