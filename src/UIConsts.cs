using UnityEngine;

public class UIConsts
{
	// 4:3 design size; the camera's orthographic size is half its height at 100 pixels per unit.
	public static readonly Vector2 DESIGN_RESOLUTION = new Vector2(1024, 768);
}
