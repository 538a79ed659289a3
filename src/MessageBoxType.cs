/// <summary>
/// Message box button styles, plus e_Disable at 3.
/// </summary>
public enum MessageBoxType
{
	e_None = 0,
	e_OK = 1,
	e_YESNO = 2,
    e_Disable = 3
}
