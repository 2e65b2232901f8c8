// Stand-in for the Unity 4 engine: cameras with an orthographic mapping, 2D colliders, renderers,
// audio, textures that encode a real (blank) PNG, and WWW over real HTTP to the GAME_SERVER setting.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = Screen.height / 2f;
		public float fieldOfView = 60f;
		public bool isOrthoGraphic = true;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in World.objects)
				{
					Camera c = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (!ReferenceEquals(c, null) && c.enabled)
						return c;
				}
				return null;
			}
		}

		public float aspect
		{
			get { return Screen.width * rect.width / (Screen.height * rect.height); }
		}

		float PixelsPerUnit
		{
			get { return Screen.height * rect.height / (2f * orthographicSize); }
		}

		Vector2 Centre
		{
			get { return new Vector2(Screen.width * (rect.x + rect.width / 2f), Screen.height * (rect.y + rect.height / 2f)); }
		}

		/// <summary>
		/// This always uses the orthographic mapping and ignores isOrthoGraphic, fieldOfView and
		/// the camera's rotation, unlike Unity, which projects in perspective when the camera is
		/// not orthographic.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + Centre.x, (p.y - c.y) * PixelsPerUnit + Centre.y, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - Centre.x) / PixelsPerUnit + c.x, (p.y - Centre.y) / PixelsPerUnit + c.y, c.z + p.z);
		}

		internal bool Sees(Vector3 centre, Vector2 size)
		{
			Vector3 c = transform.position;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
			return Mathf.Abs(centre.x - c.x) < halfWidth + size.x / 2f && Mathf.Abs(centre.y - c.y) < halfHeight + size.y / 2f;
		}
	}

	public class Collider2D : Behaviour
	{
		internal Vector2 size = new Vector2(1f, 1f);

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, 0f));
			}
		}
	}

	public class BoxCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Vector2 point;
		internal Collider2D collider;
	}

	public static class Physics2D
	{
		// Only the zero-length ray the scripts cast: the point under the pointer.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D { point = origin, collider = World.Pick(origin) };
		}
	}

	public class Renderer : Component
	{
		internal Vector2 size = new Vector2(1f, 1f);

		/// <summary>
		/// Only a box around the position is tested against Camera.main, unlike Unity, where being
		/// rendered by any camera counts.
		/// </summary>
		public bool isVisible
		{
			get { Camera cam = Camera.main; return !ReferenceEquals(cam, null) && gameObject.activeInHierarchy && cam.Sees(transform.position, size); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1f, 1f, 1f);
	}

	public class AudioClip : Object
	{
		internal AudioClip(string name)
		{
			objectName = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool playOnAwake = true;

		/// <summary>
		/// The clip name is written to the console instead of any sound being played.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (AudioListener.volume > 0f && !ReferenceEquals(clip, null))
				Console.WriteLine("[audio] " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	// Nothing is rendered, so a texture holds a size and encodes a blank image of it.
	public class Texture2D : Object
	{
		internal int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Both methods do nothing, unlike Unity, where ReadPixels copies screen pixels into the
		/// texture, so the encoded image stays white.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal))
			{
				byte[] row = new byte[1 + width * 3];
				for (int i = 1; i < row.Length; i++)
					row[i] = 255;
				for (int y = 0; y < height; y++)
					z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream header = new MemoryStream();
			WriteInt(header, width);
			WriteInt(header, height);
			header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			WriteChunk(png, "IHDR", header.ToArray());
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(Stream s, int value)
		{
			s.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(s, data.Length);
			s.Write(body, 0, body.Length);
			WriteInt(s, (int)~crc);
		}

		internal static Texture2D FromPNG(byte[] png)
		{
			Func<int, int> read = at => png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
			return png != null && png.Length > 24 ? new Texture2D(read(16), read(20)) : new Texture2D(8, 8);
		}
	}

	// Each request goes to the base URL in the setting GAME_SERVER, keeping its path and query; it
	// completes before the constructor returns. Without the setting, or offline, it ends in an error.
	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		byte[] data = new byte[0];

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			// A reachability of NotReachable makes every request fail, unlike Unity, where
			// internetReachability only reports and never blocks a request.
			if (string.IsNullOrEmpty(server) || Application.internetReachability == NetworkReachability.NotReachable)
			{
				error = "Couldn't resolve host name";
				return;
			}
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, server.TrimEnd('/') + new Uri(url).PathAndQuery);
				if (postData != null)
					request.Content = new ByteArrayContent(postData);
				HttpResponseMessage response = client.Send(request);
				MemoryStream body = new MemoryStream();
				response.Content.ReadAsStream().CopyTo(body);
				data = body.ToArray();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public string error { get; private set; }

		public string text
		{
			get { return Encoding.UTF8.GetString(data); }
		}

		public Texture2D texture
		{
			get { return Texture2D.FromPNG(data); }
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame { }
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { }
}
