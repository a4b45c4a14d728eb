/// <summary>
/// State shared between the scripts for the whole run, and the monster spawn weights per stage
/// table.
/// </summary>
public static class GlobalData
{
	// Platforms stand MoveDist apart on x; one tap moves the character one platform.
	public static int MoveDist = 3;
	public static int CurCharPos;
	public static int StartGroundPosX;
	public static int dieCount;

	public static bool PlayGameBool;
	public static bool isFeverOn;
	public static bool IsTest;
	public static bool FirstGameOverBool;
	public static bool FinalGameOverBool;
	public static bool IsFeverItemSet;
	public static bool IsChangeColor;
	public static bool IsLobby;
	public static bool IsGoalIn;
	public static bool IsContinueAdsView;

	// One weight per stage table; table 0 is monster-free, so the first stage teaches the tap.
	public static int StageLength = 4;
	public static int[] Fish_Per = { 0, 1, 1, 2 };
	public static int[] MonA_Per = { 0, 2, 2, 2 };
	public static int[] MonB_Per = { 0, 1, 2, 2 };
	public static int[] MonC_Per = { 0, 1, 1, 2 };
	public static int[] MonD_Per = { 0, 1, 1, 1 };
	public static int[] MonE_Per = { 0, 1, 1, 1 };
}
