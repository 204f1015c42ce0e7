// Stand-in for Unity 4's assets and loading: Renderer, Material, Texture2D, TextAsset, TextMesh,
// Font, AudioClip, Resources (from the Resources folder beside the build) and WWW (a real HTTP
// POST). Only the members the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Takes the size from the PNG header and the name of the asset the bytes came from.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24) return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			if (Resources.sources.TryGetValue(data, out TextAsset source)) name = source.name;
			return true;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material current;

		public Material material
		{
			get { return current ?? (current = new Material { name = gameObject.name }); }
			set { current = value; }
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Font : Object { }

	public class AudioClip : Object { }

	public static class Resources
	{
		internal static readonly ConditionalWeakTable<byte[], TextAsset> sources = new ConditionalWeakTable<byte[], TextAsset>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>*.bytes gives a TextAsset, *.asset an object of the asked type, *.prefab a template
		/// GameObject with the components named one a line (an exSpriteAnimation's line goes on with
		/// the paths of its clips); nothing there gives null.</summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".bytes"))
			{
				TextAsset asset = new TextAsset { name = name, bytes = File.ReadAllBytes(file + ".bytes") };
				sources.AddOrUpdate(asset.bytes, asset);
				return asset;
			}
			if (File.Exists(file + ".asset"))
			{
				Object asset = (Object)Activator.CreateInstance(type);
				asset.name = name;
				return asset;
			}
			if (!File.Exists(file + ".prefab")) return null;
			GameObject template = new GameObject(name, false);
			foreach (string[] words in File.ReadAllLines(file + ".prefab").Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0))
			{
				Component component = template.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(words[0])).First(t => t != null));
				foreach (string clip in words.Skip(1))
					((exSpriteAnimation)component).AddAnimation((exSpriteAnimClip)Load(clip, typeof(exSpriteAnimClip)));
			}
			return template;
		}

		public static void UnloadUnusedAssets() { }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	/// <summary>Posts the form with HttpClient, so the standard http_proxy setting applies.</summary>
	public class WWW
	{
		readonly Task request;

		public WWW(string url, WWWForm form)
		{
			Engine.Log("WWW POST " + url);
			request = Task.Run(async () =>
			{
				try
				{
					using HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
					HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					data = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			});
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get; private set; }
		public string data { get; private set; }
	}
}
