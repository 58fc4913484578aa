/*
 * Pairs a texture loaded by resource path with a fixed size. Draw stretches the texture into that
 * size at a GUI position.
 */
using UnityEngine;

[System.Serializable]
public class Res_img
{
	public Texture2D tex;
	public string res_name;
	public int w;
	public int h;
	
	public Res_img(string res_name, int w, int h)
	{
		this.res_name = res_name;
		this.w = w;
		this.h = h;
		tex = Resources.Load(res_name, typeof(Texture2D)) as Texture2D;
	}
	
	public virtual void Draw(int pos_x, int pos_y)
	{
		GUI.DrawTexture(new Rect(pos_x, pos_y, w, h), tex);
	}
}
