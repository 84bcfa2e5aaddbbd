using System;
using System.IO;
using UnityEngine;

[Serializable]
public class TextureGen : MonoBehaviour
{
	public const int SIZE = 64;

	public int shirt_type;
	public Color col_base;
	public Color col_overlay;
	public Color col_pants;
	public Color col_dorsal;
	public Texture2D escut;

	public virtual void setColors(int shirt, string base_color, string overlay, string pants, string dorsal)
	{
		shirt_type = shirt;
		col_base = toColor(base_color);
		col_overlay = toColor(overlay);
		col_pants = toColor(pants);
		col_dorsal = toColor(dorsal);
	}

	public virtual Color toColor(string hex)
	{
		int c = Convert.ToInt32(hex, 16);
		return new Color((c >> 16 & 255) / 255f, (c >> 8 & 255) / 255f, (c & 255) / 255f);
	}

	// Where the overlay colour goes on the shirt, in the order of TeamEdit's shirt styles.
	public virtual bool isOverlay(int x, int y)
	{
		switch (shirt_type)
		{
			case 1: return x % 8 < 2;
			case 2: return y % 8 < 2;
			case 3: return x / 16 % 2 == 1;
			case 4: return Math.Abs(x - y) < 6;
			case 5: return y / 16 % 2 == 1;
			case 6: return x < 12 || x >= 52;
			case 7: return x >= 32;
			case 8: return x > y;
			case 9: return y >= 52 && y % 4 < 2;
			default: return false;
		}
	}

	// The crest: the shirt's pattern in a border of the number colour. The kit: the shirt over the pants,
	// with the number on its chest and the crest in its corner.
	public virtual Texture2D saveTexture(string name, bool is_escut)
	{
		Texture2D t = new Texture2D(SIZE, SIZE);
		for (int x = 0; x < SIZE; x++)
			for (int y = 0; y < SIZE; y++)
			{
				Color c = isOverlay(x, y) ? col_overlay : col_base;
				if (is_escut && (x < 4 || y < 4 || x >= SIZE - 4 || y >= SIZE - 4)) c = col_dorsal;
				if (!is_escut && y < 20) c = col_pants;
				else if (!is_escut && x >= 24 && x < 40 && y >= 28 && y < 44) c = col_dorsal;
				else if (!is_escut && escut != null && x >= 44 && x < 60 && y >= 44 && y < 60) c = escut.GetPixel((x - 44) * 4, (y - 44) * 4);
				t.SetPixel(x, y, c);
			}
		t.Apply();
		t.name = name;
		File.WriteAllBytes(Application.persistentDataPath + "/" + name + ".png", t.EncodeToPNG());
		return t;
	}

	public virtual void setEscut(Texture2D t)
	{
		escut = t;
	}
}
