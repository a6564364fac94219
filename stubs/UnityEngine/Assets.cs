// Stand-in for the Unity engine's assets and plain components: TextAsset, Material, Texture2D, renderers, colliders, Animator.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>A database image: its bytes are an SQLite file built from data/&lt;name&gt;.sql.</summary>
	public partial class TextAsset : Object
	{
		static readonly Dictionary<string, byte[]> images = new Dictionary<string, byte[]>();

		public TextAsset(string name) { this.name = name; }

		public byte[] bytes
		{
			get
			{
				lock (images)
				{
					if (images.TryGetValue(name, out byte[] image)) return image;
					string temp = Path.Combine(Path.GetTempPath(), "unity-textasset-" + Guid.NewGuid().ToString("N") + ".bytes");
					using (var connection = new SQLite.SQLiteConnection(temp))
					{
						int rc = (int)SQLitePCL.raw.sqlite3_exec(connection.Handle, File.ReadAllText(DataFile(name + ".sql")));
						if (rc != 0) throw new InvalidDataException("data/" + name + ".sql: " + SQLitePCL.raw.sqlite3_errmsg(connection.Handle).utf8_to_string());
					}
					image = File.ReadAllBytes(temp);
					File.Delete(temp);
					return images[name] = image;
				}
			}
		}

		public string text { get { return File.ReadAllText(DataFile(name + ".sql")); } }

		/// <summary>A file of the project's data/ folder: UNITY_DATA_PATH, else the first data/ above the working or program folder.</summary>
		public static string DataFile(string file)
		{
			string env = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
			if (!string.IsNullOrEmpty(env)) return Path.Combine(env, file);
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
					if (File.Exists(Path.Combine(dir.FullName, "data", file))) return Path.Combine(dir.FullName, "data", file);
			throw new FileNotFoundException("data/" + file);
		}
	}

	public partial class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	/// <summary>No image decoding: a blank placeholder of the given size.</summary>
	public partial class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public partial class Material : Object
	{
		public Material(Material source) { name = source?.name; mainTexture = source?.mainTexture; }

		public Texture mainTexture { get; set; }
	}

	public partial class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
	}

	public partial class MeshRenderer : Renderer { }

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public partial class RuntimeAnimatorController : Object { }

	public partial struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
	}

	/// <summary>Plays its one state: normalizedTime grows by a clip's length (1 s) of time while enabled.</summary>
	public partial class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		float normalizedTime;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set { controller = value; normalizedTime = 0f; }
		}

		public float speed { get; set; } = 1f;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { normalizedTime = normalizedTime }; }

		public void Play(string stateName) { normalizedTime = 0f; }

		void Update() { if (controller != null) normalizedTime += Time.deltaTime * speed; }
	}
}
