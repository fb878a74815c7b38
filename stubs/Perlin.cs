// Replacement of the Perlin plug-in that CrumpleMesh uses: smooth gradient noise in about -1..1, the
// same for the same input. Each lattice corner hashes to one of twelve edge directions; the dot products
// with the offset from each corner are blended with a smooth fade.
using System;

public class Perlin
{
	readonly int[] hash = new int[256];

	public Perlin()
	{
		for (int i = 0; i < 256; i++)
			hash[i] = i;
		System.Random random = new System.Random(1);
		for (int i = 255; i > 0; i--)
		{
			int j = random.Next(i + 1);
			int swap = hash[i];
			hash[i] = hash[j];
			hash[j] = swap;
		}
	}

	public float Noise(float x, float y, float z)
	{
		int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y), z0 = (int)Math.Floor(z);
		float sum = 0f;
		for (int corner = 0; corner < 8; corner++)
		{
			int cx = corner & 1, cy = (corner >> 1) & 1, cz = corner >> 2;
			float dx = x - x0 - cx, dy = y - y0 - cy, dz = z - z0 - cz;
			int h = hash[(hash[(hash[(x0 + cx) & 255] + y0 + cy) & 255] + z0 + cz) & 255] % 12;
			float sign1 = (h & 1) == 0 ? 1f : -1f, sign2 = (h & 2) == 0 ? 1f : -1f;
			float dot = h < 4 ? sign1 * dx + sign2 * dy : h < 8 ? sign1 * dx + sign2 * dz : sign1 * dy + sign2 * dz;
			sum += Weight(1 - Math.Abs(dx)) * Weight(1 - Math.Abs(dy)) * Weight(1 - Math.Abs(dz)) * dot;
		}
		return sum;
	}

	/// <summary>
	/// The smooth fade 6t^5 - 15t^4 + 10t^3 of the nearness to a corner.
	/// </summary>
	static float Weight(float t)
	{
		return t * t * t * (t * (t * 6f - 15f) + 10f);
	}
}
