/*
 * Adds nothing to UIRetryMenuBase; every behaviour is inherited unchanged.
 */
using UnityEngine;

public class UIGameOver : UIRetryMenuBase
{
}
