/// <summary>
/// Integer codes for story scenes, SCENE_00 to SCENE_14, where each name's digits match its value,
/// giving fifteen scenes numbered 0 to 14.
/// </summary>
static class StoryState
{
	public const int SCENE_00 = 0;
    public const int SCENE_01 = 1;
    public const int SCENE_02 = 2;
    public const int SCENE_03 = 3;
    public const int SCENE_04 = 4;
    public const int SCENE_05 = 5;
    public const int SCENE_06 = 6;
    public const int SCENE_07 = 7;
    public const int SCENE_08 = 8;
    public const int SCENE_09 = 9;
    public const int SCENE_10 = 10;
    public const int SCENE_11 = 11;
    public const int SCENE_12 = 12;
	public const int SCENE_13 = 13;
	public const int SCENE_14 = 14;
}
