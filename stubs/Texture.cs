// Stand-in for the Unity engine's textures: their size and pixels, with PNG handed on to StbImageSharp and StbImageWriteSharp.
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		// Rows from the bottom up, as the engine counts them.
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Coordinates go straight into the array, where Unity clamps or wraps those outside the
		/// texture.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }

		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }

		/// <summary>
		/// Empty, where Unity uploads the set pixels to the GPU.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[width * height * 4];
			for (int i = 0; i < pixels.Length; i++)
			{
				Color c = pixels[(height - 1 - i / width) * width + i % width];
				data[i * 4] = (byte)(c.r * 255 + 0.5f);
				data[i * 4 + 1] = (byte)(c.g * 255 + 0.5f);
				data[i * 4 + 2] = (byte)(c.b * 255 + 0.5f);
				data[i * 4 + 3] = (byte)(c.a * 255 + 0.5f);
			}
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}

		public bool LoadImage(byte[] png)
		{
			ImageResult image = ImageResult.FromMemory(png, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			width = image.Width;
			height = image.Height;
			pixels = new Color[width * height];
			byte[] d = image.Data;
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[(height - 1 - i / width) * width + i % width] = new Color(d[i * 4] / 255f, d[i * 4 + 1] / 255f, d[i * 4 + 2] / 255f, d[i * 4 + 3] / 255f);
			}
			return true;
		}
	}
}
