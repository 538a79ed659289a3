/// <summary>
/// Integer codes 21 to 26 for six object kinds, consecutive in the order listed.
/// </summary>
static class OBJType {
    public const int OBJ_MAN    = 21;
    public const int OBJ_GIRL   = 22;
    public const int OBJ_BOY1   = 23;
    public const int OBJ_BOY2   = 24;
    public const int OBJ_MALE   = 25;
    public const int OBJ_FEMALE = 26;
    
}
