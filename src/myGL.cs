/*
 * Draws rounded rectangles and window shapes with Unity's immediate-mode GL class. Each shape is
 * built from pie-slice corner arcs made by desenhaArco, plus straight quads sized by the shared
 * corner radius raio_canto. Every method opens and closes its own GL.Begin/GL.End blocks, one per
 * arc and one for the quads. They draw with whatever material pass and matrices are already active
 * and change none of them. Colours come from callers, or from Res.vet_cores.
 */
using UnityEngine;

[System.Serializable]
public class myGL
{
	/// <summary>
	/// Corner radius, read on every call, so changing it affects all later drawing. A width or
	/// height below twice this value, 16 at the default, makes the pieces overlap or invert.
	/// </summary>
	public static int raio_canto = 8;
	
	/// <summary>
	/// Window in the PRETO_A50 colour with three rounded corners, at (x, y), (x, y+h) and (x+w,
	/// y+h). The corner at (x+w, y) is cut by a slanted edge from (x+w-28, y) to (x+w, y+27). The
	/// 27-unit band and 28-unit offset are fixed and do not follow raio_canto.
	/// </summary>
	public static void desenhaJanela(float x, float y, float w, float h)
	{
		desenhaArco(x + raio_canto, y + raio_canto, raio_canto, 180, 270, 6, true, Res.vet_cores[(int)cor_enum.PRETO_A50]);
		desenhaArco(x + w - raio_canto, y + h - raio_canto, raio_canto, 0, 90, 6, true, Res.vet_cores[(int)cor_enum.PRETO_A50]);
		desenhaArco(x + raio_canto, y + h - raio_canto, raio_canto, 90, 180, 6, true, Res.vet_cores[(int)cor_enum.PRETO_A50]);
		
		GL.Begin(GL.QUADS);
		GL.Color(Res.vet_cores[(int)cor_enum.PRETO_A50]);
			GL.Vertex3(x + raio_canto		, y				, 0);
			GL.Vertex3(x + raio_canto		, y + 27		, 0);
			GL.Vertex3(x + w				, y + 27		, 0);
			GL.Vertex3(x + w - 28			, y				, 0);

			GL.Vertex3(x					, y + raio_canto, 0);
			GL.Vertex3(x					, y + 27		, 0);
			GL.Vertex3(x + raio_canto		, y + 27		, 0);
			GL.Vertex3(x + raio_canto		, y + raio_canto, 0);

			GL.Vertex3(x					, y + 27		, 0);
			GL.Vertex3(x + w				, y + 27		, 0);
			GL.Vertex3(x + w				, y + h - raio_canto, 0);
			GL.Vertex3(x					, y + h - raio_canto, 0);

			GL.Vertex3(x + raio_canto		, y + h - raio_canto, 0);
			GL.Vertex3(x + w - raio_canto	, y + h - raio_canto, 0);
			GL.Vertex3(x + w - raio_canto	, y + h				, 0);
			GL.Vertex3(x + raio_canto		, y + h				, 0);
		GL.End();
	}
	
	
	/// <summary>
	/// Variant whose cut corner is at (x, y+h): the slanted edge runs from (x, y+h-27) to (x+28,
	/// y+h). With draw_center false, the area from x+28 to x+w-raio_canto and from y+raio_canto to
	/// y+h is left empty. That leaves a frame made of the 28-wide column, the right strip and the
	/// band along y.
	/// </summary>
	public static void desenhaJanela2(float x, float y, float w, float h, bool draw_center, Color cor)
	{
		desenhaArco(x + raio_canto, y + raio_canto			, raio_canto, 180, 270, 6, true, cor);
		desenhaArco(x + w - raio_canto, y + raio_canto		, raio_canto, 270, 360, 6, true, cor);
		desenhaArco(x + w - raio_canto, y + h - raio_canto	, raio_canto, 0, 90, 6, true, cor);
		
		GL.Begin(GL.QUADS);
		GL.Color(cor);
			GL.Vertex3(x					, y + h - 27			, 0);
			GL.Vertex3(x + 28				, y + h					, 0);
			GL.Vertex3(x + 28				, y + raio_canto		, 0);
			GL.Vertex3(x					, y + raio_canto		, 0);
			
			GL.Vertex3(x + w 				, y + h - raio_canto	, 0);
			GL.Vertex3(x + w				, y + raio_canto		, 0);
			GL.Vertex3(x + w - raio_canto	, y + raio_canto		, 0);
			GL.Vertex3(x + w - raio_canto	, y + h - raio_canto	, 0);
			if(draw_center)
			{
				GL.Vertex3(x + 28				, y + raio_canto		, 0);
				GL.Vertex3(x + w - raio_canto	, y + raio_canto		, 0);
				GL.Vertex3(x + w - raio_canto	, y + h					, 0);
				GL.Vertex3(x + 28				, y + h					, 0);
			}
			GL.Vertex3(x + raio_canto		, y + raio_canto		, 0);
			GL.Vertex3(x + w - raio_canto	, y + raio_canto		, 0);
			GL.Vertex3(x + w - raio_canto	, y						, 0);
			GL.Vertex3(x + raio_canto		, y						, 0);
		GL.End();
	}

	/// <summary>
	/// Walks from ang_min to ang_max in degrees, inc at a time. Filled mode emits one triangle per
	/// step: the centre plus two rim points. Outline mode emits one line segment per step. Cosine
	/// goes to x and sine to y, so 0 degrees points along +x and 90 along +y. Example: 0 to 90 by 6
	/// gives 15 triangles. The last step can overshoot: 0 to 90 by 7 ends at 91. An inc of zero or
	/// less never ends the loop.
	/// </summary>
	public static void desenhaArco(float x, float y, float raio, float ang_min, float ang_max, float inc, bool cheio, Color cor)
	{
		float i;
		float ang_tmp = ang_min * Mathf.Deg2Rad;
		
		if(!cheio)
			GL.Begin(GL.LINES);
		else
			GL.Begin(GL.TRIANGLES);

		GL.Color(cor);
		
		for(i = ang_min; i < ang_max; i += inc)
		{
			if(cheio)
				GL.Vertex3(x, y, 0);

			GL.Vertex3(x + raio * Mathf.Cos(ang_tmp), y + raio * Mathf.Sin(ang_tmp), 0);
			// Carries the step's end angle forward, so the next step's first rim point reuses it
			// and the pieces meet with no gap.
			ang_tmp = (i + inc) * Mathf.Deg2Rad;
			GL.Vertex3(x + raio * Mathf.Cos(ang_tmp), y + raio * Mathf.Sin(ang_tmp), 0);
		}
		
		GL.End();
	}
	
	/// <summary>
	/// lado picks which corners are rounded. 0 rounds all four, 1 the two at x, 2 the two at x+w,
	/// and 3 draws a plain rectangle. Any other value draws only the centre quad, inset by
	/// raio_canto on both sides, with no arcs or strips. Example: x=0, w=100, lado=1 draws arcs
	/// centred at x=8, a centre quad from 8 to 100, and a left strip from 0 to 8.
	/// </summary>
	public static void desenhaQuad(float x, float y, float w, float h, int lado, Color cor)
	{
		if(lado == 0 || lado == 2)
		{
			desenhaArco(x + w - raio_canto	, y + h - raio_canto, raio_canto, 0, 90, 5, true, cor);
			desenhaArco(x + w - raio_canto	, y + raio_canto	, raio_canto, 270, 360, 5, true, cor);
		}
		
		if(lado == 0 || lado == 1)
		{
			desenhaArco(x + raio_canto	, y + h - raio_canto, raio_canto, 90, 180, 5, true, cor);
			desenhaArco(x + raio_canto	, y + raio_canto	, raio_canto, 180, 270, 5, true, cor);
		}
		
		GL.Begin(GL.QUADS);
		GL.Color(cor);
		
		if(lado == 3)
		{
			GL.Vertex3(x		, y		, 0);
			GL.Vertex3(x + w	, y		, 0);
			GL.Vertex3(x + w	, y + h	, 0);
			GL.Vertex3(x		, y + h	, 0);
		}
		else
		{
			// Central column inset by the radius on each rounded side; the side strips below fill
			// the space between the rounded corners.
			GL.Vertex3(x + (lado == 2 ? 0 : raio_canto)		, y, 0);
			GL.Vertex3(x + w - (lado == 1 ? 0 : raio_canto)	, y, 0);
			GL.Vertex3(x + w - (lado == 1 ? 0 : raio_canto)	, y + h, 0);
			GL.Vertex3(x + (lado == 2 ? 0 : raio_canto)		, y + h, 0);
		}
			
		if(lado == 0 || lado == 1)
		{
			GL.Vertex3(x				, y + raio_canto	, 0);
			GL.Vertex3(x + raio_canto	, y + raio_canto	, 0);
			GL.Vertex3(x + raio_canto	, y + h - raio_canto, 0);
			GL.Vertex3(x				, y + h - raio_canto, 0);
		}
		
		if(lado == 0 || lado == 2)
		{
			GL.Vertex3(x + w - raio_canto	, y + raio_canto	, 0);
			GL.Vertex3(x + w				, y + raio_canto	, 0);
			GL.Vertex3(x + w				, y + h - raio_canto, 0);
			GL.Vertex3(x + w - raio_canto	, y + h - raio_canto, 0);
		}
		
		GL.End();
	}
	
	
	/// <summary>
	/// All four corners rounded. The band and corners near y use cor1, and those near y+h use cor2.
	/// The middle quad takes cor1 at y+raio_canto and cor2 at y+h-raio_canto, so GL blends the
	/// per-vertex colours into a gradient between the two. Each GL.Color call applies only to the
	/// vertices after it.
	/// </summary>
	public static void desenhaQuad(float x, float y, float w, float h, Color cor1, Color cor2)
	{
		desenhaArco(x + w - raio_canto	, y + h - raio_canto	, raio_canto, 0, 90, 5, true, cor2);
		desenhaArco(x + raio_canto		, y + h - raio_canto	, raio_canto, 90, 180, 5, true, cor2);
		desenhaArco(x + raio_canto		, y + raio_canto		, raio_canto, 180, 270, 5, true, cor1);
		desenhaArco(x + w - raio_canto	, y + raio_canto		, raio_canto, 270, 360, 5, true, cor1);
		
		GL.Begin(GL.QUADS);
		GL.Color(cor1);
			GL.Vertex3(x + raio_canto		, y						, 0);
			GL.Vertex3(x + w - raio_canto	, y						, 0);
			GL.Vertex3(x + w - raio_canto	, y + raio_canto		, 0);
			GL.Vertex3(x + raio_canto		, y + raio_canto		, 0);
			
			GL.Vertex3(x					, y + raio_canto		, 0);
			GL.Vertex3(x + w				, y + raio_canto		, 0);
		GL.Color(cor2);
			GL.Vertex3(x + w				, y + h - raio_canto	, 0);
			GL.Vertex3(x					, y + h - raio_canto	, 0);
			
			GL.Vertex3(x + raio_canto		, y + h - raio_canto	, 0);
			GL.Vertex3(x + w - raio_canto	, y + h - raio_canto	, 0);
			GL.Vertex3(x + w - raio_canto	, y + h					, 0);
			GL.Vertex3(x + raio_canto		, y + h					, 0);
		GL.End();
	}
	
	/// <summary>
	/// Same geometry and lado rules as the float overload, with position and size taken from
	/// base_rect. The two bodies are separate copies, so a change to one must be repeated in the
	/// other.
	/// </summary>
	public static void desenhaQuad(Rect base_rect, int lado, Color cor)
	{
		float x = base_rect.x;
		float y = base_rect.y;
		float w = base_rect.width;
		float h = base_rect.height;
		
		if(lado == 0 || lado == 2)
		{
			desenhaArco(x + w - raio_canto	, y + h - raio_canto, raio_canto, 0, 90, 5, true, cor);
			desenhaArco(x + w - raio_canto	, y + raio_canto	, raio_canto, 270, 360, 5, true, cor);
		}
		
		if(lado == 0 || lado == 1)
		{
			desenhaArco(x + raio_canto	, y + h - raio_canto, raio_canto, 90, 180, 5, true, cor);
			desenhaArco(x + raio_canto	, y + raio_canto	, raio_canto, 180, 270, 5, true, cor);
		}
		
		GL.Begin(GL.QUADS);
		GL.Color(cor);
		
		if(lado == 3)
		{
			GL.Vertex3(x		, y		, 0);
			GL.Vertex3(x + w	, y		, 0);
			GL.Vertex3(x + w	, y + h	, 0);
			GL.Vertex3(x		, y + h	, 0);
		}
		else
		{
			GL.Vertex3(x + (lado == 2 ? 0 : raio_canto)		, y, 0);
			GL.Vertex3(x + w - (lado == 1 ? 0 : raio_canto)	, y, 0);
			GL.Vertex3(x + w - (lado == 1 ? 0 : raio_canto)	, y + h, 0);
			GL.Vertex3(x + (lado == 2 ? 0 : raio_canto)		, y + h, 0);
		}
			
		if(lado == 0 || lado == 1)
		{
			GL.Vertex3(x				, y + raio_canto	, 0);
			GL.Vertex3(x + raio_canto	, y + raio_canto	, 0);
			GL.Vertex3(x + raio_canto	, y + h - raio_canto, 0);
			GL.Vertex3(x				, y + h - raio_canto, 0);
		}
		
		if(lado == 0 || lado == 2)
		{
			GL.Vertex3(x + w - raio_canto	, y + raio_canto	, 0);
			GL.Vertex3(x + w				, y + raio_canto	, 0);
			GL.Vertex3(x + w				, y + h - raio_canto, 0);
			GL.Vertex3(x + w - raio_canto	, y + h - raio_canto, 0);
		}
		
		GL.End();
	}
}
