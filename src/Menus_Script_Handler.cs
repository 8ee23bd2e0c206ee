using UnityEngine;

/// <summary>
/// The menus: holds the game mode that the player picked.
/// </summary>
public class Menus_Script_Handler : MonoBehaviour
{
	public static int Mode;
}
