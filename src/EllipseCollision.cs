using System;

/// <summary>
/// Tells whether two axis-aligned ellipses overlap. Space is scaled so the first ellipse becomes the unit
/// circle; the second then overlaps it when it holds the circle's centre or its nearest point to that centre
/// lies within 1. The nearest point is found by refining an angle estimate a set number of times.
/// </summary>
public class EllipseCollision {
	int iterations;

	public EllipseCollision (int iterations) {
		this.iterations = iterations;
	}

	public bool collide (float x0, float y0, float a0, float b0, float x1, float y1, float a1, float b1) {
		float px = Math.Abs((x0 - x1) / a0), py = Math.Abs((y0 - y1) / b0);
		float a = a1 / a0, b = b1 / b0;
		if (px * px / (a * a) + py * py / (b * b) <= 1)
			return true;
		float tx = 0.70710678f, ty = 0.70710678f;
		for (int i = 0; i < iterations; i++) {
			float ex = (a * a - b * b) * tx * tx * tx / a;
			float ey = (b * b - a * a) * ty * ty * ty / b;
			float rx = a * tx - ex, ry = b * ty - ey;
			float qx = px - ex, qy = py - ey;
			float r = (float)Math.Sqrt(rx * rx + ry * ry), q = (float)Math.Sqrt(qx * qx + qy * qy);
			tx = Math.Min(1, Math.Max(0, (qx * r / q + ex) / a));
			ty = Math.Min(1, Math.Max(0, (qy * r / q + ey) / b));
			float t = (float)Math.Sqrt(tx * tx + ty * ty);
			tx /= t;
			ty /= t;
		}
		float dx = px - a * tx, dy = py - b * ty;
		return dx * dx + dy * dy <= 1;
	}
}
