/*
 * Holds two textures, two integer sizes and a snap vector as a ScriptableObject asset.
 */
using UnityEngine;

public class FrameTool : ScriptableObject {

    public Texture2D MainTex = null;

    public Texture2D AlphaTex = null;

    public int size_x = 0 ;

    public int size_y = 0;

    public Vector2 snap = new Vector2();

	
}
