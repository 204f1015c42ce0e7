// Stand-in for the ex2D sprite plug-in: sprites, atlases, sprite animations, sprite fonts and the
// pixel-perfect camera. No drawing; only the members the scripts call. An atlas is blank.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class exAtlas : Object
{
	internal List<string> elements = new List<string>();

	/// <summary>The element's index, or -1.</summary>
	public int GetIndexByName(string name) { return elements.IndexOf(name); }
}

public class exSprite : MonoBehaviour
{
	public exAtlas atlas = new exAtlas();
	internal int index;

	public void SetSprite(exAtlas atlas, int index)
	{
		this.atlas = atlas;
		this.index = index;
	}
}

public class exSpriteAnimClip : Object { }

public class exSpriteAnimation : MonoBehaviour
{
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
	internal string playing;

	public void AddAnimation(exSpriteAnimClip clip) { animations.Add(clip); }

	/// <summary>Plays the added clip of that name; an unknown name is logged and plays nothing.</summary>
	public void Play(string name)
	{
		if (!animations.Any(c => c != null && c.name == name))
		{
			Debug.Log("exSpriteAnimation on " + gameObject.name + ": no clip " + name);
			return;
		}
		playing = name;
	}
}

public class exSpriteFont : MonoBehaviour
{
	public string text;
}

public class exPixelPerfectCamera : MonoBehaviour
{
	public float width, height;
}

public class exPixelPerfect : MonoBehaviour { }
