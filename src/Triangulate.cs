/*
 * Splits a simple 2D polygon into triangles by ear clipping and returns them as vertex indices.
 * Process uses Area to order the vertices counterclockwise, then asks Snip whether each run of
 * three neighbouring remaining vertices forms an ear, and Snip uses InsideTriangle to check that
 * no other remaining vertex lies inside that triangle.
 */
using UnityEngine;
using System.Collections.Generic;


public class Triangulate {

	private static float EPSILON = 0.0000000001f;

	/// <summary>
	/// Signed area by the shoelace sum, positive for counterclockwise order; for the square
	/// (0,0),(1,0),(1,1),(0,1) the terms are 0,0,1,1, giving 2*0.5 = 1.
	/// </summary>
	public static float Area(ref List<Vector2> contour)
	{
		
		int n = contour.Count;
		
		float A=0.0f;
		
		for(int p=n-1,q=0; q<n; p=q++)
		{
			A+= contour[p].x*contour[q].y - contour[q].x*contour[p].y;
		}
		return A*0.5f;
	}
	

	/// <summary>
	/// True when P lies inside or on an edge of a counterclockwise triangle ABC, which holds when
	/// all three edge cross products are non-negative.
	/// </summary>
	public static bool InsideTriangle(float Ax, float Ay,
	                          float Bx, float By,
	                          float Cx, float Cy,
	                          float Px, float Py)
	
	{
		float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
		float cCROSSap, bCROSScp, aCROSSbp;
		
		ax = Cx - Bx;  ay = Cy - By;
		bx = Ax - Cx;  by = Ay - Cy;
		cx = Bx - Ax;  cy = By - Ay;
		apx= Px - Ax;  apy= Py - Ay;
		bpx= Px - Bx;  bpy= Py - By;
		cpx= Px - Cx;  cpy= Py - Cy;
		
		aCROSSbp = ax*bpy - ay*bpx;
		cCROSSap = cx*apy - cy*apx;
		bCROSScp = bx*cpy - by*cpx;
		
		return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
	}

	public static bool Snip(ref List<Vector2> contour, int u, int v, int w, int n, ref List<int> V)
	{
		int p;
		float Ax, Ay, Bx, By, Cx, Cy, Px, Py;
		
		Ax = contour[V[u]].x;
		Ay = contour[V[u]].y;
		
		Bx = contour[V[v]].x;
		By = contour[V[v]].y;
		
		Cx = contour[V[w]].x;
		Cy = contour[V[w]].y;
		
		// Rejects a clockwise or nearly straight corner, so a reflex or degenerate triangle is
		// never clipped.
		if ( EPSILON > (((Bx-Ax)*(Cy-Ay)) - ((By-Ay)*(Cx-Ax))) ) return false;
		
		for (p=0;p<n;p++)
		{
			if( (p == u) || (p == v) || (p == w) ) continue;
			Px = contour[V[p]].x;
			Py = contour[V[p]].y;
			if (InsideTriangle(Ax,Ay,Bx,By,Cx,Cy,Px,Py)) return false;
		}

		return true;
	}

	public static bool Process(ref List<Vector2> contour, ref List<int> result, out bool counterClockwise)
	{	counterClockwise = false;
		int n = contour.Count;
		if(n < 3) return false;
		
		List<int> V = new List<int>();
		if ( 0.0f < Area(ref contour) )
		{
			counterClockwise = true;
			for (int v=0; v<n; v++)
				V.Add(v);	
		}
		else
		{
			for(int v=0; v<n; v++)
				V.Add((n-1)-v);
		}
		
		int nv = n;
		
		int count = 2 * nv;
		
		for(int v=nv-1; nv>2; ) 
		{
			// Returns false after 2*nv tries without an ear, so a contour with no clippable ear
			// cannot loop forever.
			if((count--) <= 0) return false;
			
			int u = v;
			if (nv <= u) u = 0;
			v = u+1;
			if (nv <= v) v = 0; 
			int w = v+1;
			if (nv <= w) w = 0;
			
			if ( Snip(ref contour, u, v, w, nv, ref V) ) {
				int a,b,c,s,t;
				
				a = V[u]; 
				b = V[v]; 
				c = V[w]; 
				
				// Indices are appended as c,b,a, the reverse of u,v,w, after anything result
				// already held.
				result.Add(c);
				result.Add(b);
				result.Add(a);
				
				for(s=v,t=v+1;t<nv;s++,t++)
					V[s] = V[t]; 
				nv--;
				
				count = 2 * nv;
			}
		}
		
		return true; 
	}
}
