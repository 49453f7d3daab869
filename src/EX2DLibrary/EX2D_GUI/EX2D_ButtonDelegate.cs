
/// <summary>
/// EX2D_Buttonが押された時のコールバック.
/// </summary>
public delegate void OnButtonPressedDelegate( EX2D_Button button );

/// <summary>
/// EX2D_Buttonが触られた時のコールバック.
/// </summary>
public delegate void OnButtonTouchedDelegate( EX2D_Button button );
