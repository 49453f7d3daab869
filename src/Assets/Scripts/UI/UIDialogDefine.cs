
/// <summary>
/// ダイアログのボタン.
/// </summary>
public enum DIALOG_BUTTON
{
	/// <summary>
	/// NONE is the first member, so it is the value of any DIALOG_BUTTON that was never set.
	/// </summary>
	NONE,
	OK,
	YES,
	NO,
	CANCEL,
}

/// <summary>
/// ダイアログの「OK」が押された時のコールバック.
/// </summary>
public delegate void OnPressedOK();

/// <summary>
/// ダイアログの「YES」「NO」が押された時のコールバック(押されたボタンを受け取る).
/// </summary>
public delegate void OnPressedYesNo( DIALOG_BUTTON button );
