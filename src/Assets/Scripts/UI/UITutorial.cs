using UnityEngine;

/// <summary>
/// チュートリアル画面用コントローラ.
/// </summary>
public class UITutorial : UIController
{
}
