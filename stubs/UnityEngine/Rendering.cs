// Stand-in for the Unity engine (UnityEngine): rendering keeps state only (renderers, materials, textures, cameras,
// text meshes, fog, immediate-mode GUI); nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool _enabled = true;
		Material _sharedMaterial;
		[NonSerialized]
		bool _ownMaterial;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }

		/// <summary>Drawn this frame: enabled on an active object.</summary>
		public bool isVisible { get { return _enabled && _gameObject._active; } }

		public Material sharedMaterial
		{
			get { return _sharedMaterial; }
			set
			{
				_sharedMaterial = value;
				_ownMaterial = false;
			}
		}

		/// <summary>This renderer's own material: the shared one is copied on first use.</summary>
		public Material material
		{
			get
			{
				if (!_ownMaterial && null != (object)_sharedMaterial)
				{
					_sharedMaterial = new Material(_sharedMaterial);
					_ownMaterial = true;
				}
				return _sharedMaterial;
			}
			set { _sharedMaterial = value; _ownMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
	}

	public class Material : Object
	{
		Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public Material(string contents) { name = contents; }

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			_colors = new Dictionary<string, Color>(source._colors);
		}

		public Texture mainTexture { get; set; }

		public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }
	}

	public class Texture : Object
	{
		internal int _width;
		internal int _height;

		public int width { get { return _width; } }
		public int height { get { return _height; } }
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5,
	}

	/// <summary>Pixels kept in memory. LoadImage keeps the PNG/JPG bytes and reads the size from the header
	/// (pixels are not decoded); EncodeToPNG writes a real PNG of the pixels (or returns the loaded bytes untouched).</summary>
	public class Texture2D : Texture
	{
		Color[] _pixels;
		byte[] _loaded;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			Resize(width, height);
		}

		void Resize(int width, int height)
		{
			_width = width;
			_height = height;
			_pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y)
		{
			// Out-of-range coordinates are always clamped to the edge here, while Unity clamps or
			// repeats them according to the texture's wrap mode.
			x = Mathf.Clamp(x, 0, _width - 1);
			y = Mathf.Clamp(y, 0, _height - 1);
			return _pixels[y * _width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= _width || y >= _height)
				return;
			_pixels[y * _width + x] = color;
			_loaded = null;
		}

		/// <summary>
		/// Both Apply overloads do nothing here, while Unity uploads the pixels to the GPU; pixels
		/// set with SetPixel are already in effect before Apply.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		/// <summary>Nothing is rendered, so the pixels read are the texture's own.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { _loaded = null; }

		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (null == data || !ImageSize(data, out w, out h))
				return false;
			// Resize leaves every pixel zero (transparent black), unlike Unity, which decodes the
			// image into the pixels; here only EncodeToPNG gives the loaded image back.
			Resize(w, h);
			_loaded = (byte[])data.Clone();
			return true;
		}

		static int Be32(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }

		/// <summary>The size from a PNG IHDR or a JPEG SOF marker.</summary>
		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = Be32(d, 16);
				h = Be32(d, 20);
				return w > 0 && h > 0;
			}
			if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length && d[i] == 0xFF)
				{
					byte m = d[i + 1];
					int len = d[i + 2] << 8 | d[i + 3];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
					{
						h = d[i + 5] << 8 | d[i + 6];
						w = d[i + 7] << 8 | d[i + 8];
						return w > 0 && h > 0;
					}
					i += 2 + len;
				}
			}
			return false;
		}

		public byte[] EncodeToPNG()
		{
			if (null != _loaded && _loaded[0] == 0x89)
				return (byte[])_loaded.Clone();
			MemoryStream raw = new MemoryStream();
			for (int y = _height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < _width; x++)
				{
					Color c = _pixels[y * _width + x];
					raw.WriteByte(ToByte(c.r));
					raw.WriteByte(ToByte(c.g));
					raw.WriteByte(ToByte(c.b));
					raw.WriteByte(ToByte(c.a));
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
				raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			PutBe32(ihdr, 0, _width);
			PutBe32(ihdr, 4, _height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte ToByte(float f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f); }

		static void PutBe32(byte[] d, int i, int v)
		{
			d[i] = (byte)(v >> 24);
			d[i + 1] = (byte)(v >> 16);
			d[i + 2] = (byte)(v >> 8);
			d[i + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			PutBe32(head, 0, data.Length);
			for (int i = 0; i < 4; i++)
				head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			crc ^= 0xFFFFFFFF;
			byte[] tail = new byte[4];
			PutBe32(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		RenderTexture(int width, int height) { _width = width; _height = height; }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	/// <summary>Holds its settings; Render() draws nothing but sends OnPostRender to its object's behaviours.</summary>
	public class Camera : Behaviour
	{
		public RenderTexture targetTexture { get; set; }
		public float fieldOfView { get; set; }

		public Camera() { fieldOfView = 60f; }

		/// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Scene.Live())
				{
					if (!go._active || go.tag != "MainCamera")
						continue;
					Camera c = go.GetComponent<Camera>();
					if (null != (object)c && c.enabled)
						return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>
		/// Only OnPostRender is sent, whereas Unity's Render also sends OnPreCull and OnPreRender
		/// to the camera's scripts before drawing.
		/// </summary>
		public void Render() { Messages.Send(_gameObject, "OnPostRender", null); }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
	}

	public enum FogMode
	{
		Linear = 1,
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static FogMode fogMode { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
	}

	/// <summary>Immediate-mode GUI: keeps its colour; draws nothing.</summary>
	public static class GUI
	{
		static Color _color = Color.white;

		public static Color color { get { return _color; } set { _color = value; } }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
