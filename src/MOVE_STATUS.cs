/// <summary>
/// Movement directions with e_STOP at 0; e_STAUS_MAX is 5.
/// </summary>
public enum MOVE_STATUS 
{
    e_STOP = 0,
    e_FOWARD,
    e_BACKWARD,
    e_RIGHT,
    e_LEFT,
    e_STAUS_MAX
}
