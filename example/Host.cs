using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, runs its first frame (GameManager opens the menu), then reads typed
/// commands, one a line, until the end of input or until the game quits. Frames last 1/30 s.
/// </summary>
public static class Host
{
	const float frame = 1f / 30;
	const float dragStep = 0.1f;
	const string usage = "commands: tap NAME | drag NAME X Y | up | key NAME | wait SECONDS | seed N | show";

	public static void Main()
	{
		bool quit = false;
		Application.quitting += () => quit = true;
		Start();
		string line;
		while(!quit && (line = Console.ReadLine()) != null)
		{
			string output = Run(line);
			if(output.Length > 0)
				Console.WriteLine(output);
		}
	}

	public static void Start()
	{
		Scene.Build();
		Engine.Frame(frame);
	}

	/// <summary>
	/// Runs one typed command; answers what `show` lists, or why a command was refused.
	/// </summary>
	public static string Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return "";
		try
		{
			switch(words[0])
			{
				case "tap":
					return Press(words[1], target => { Input.mouseHeld = false; Engine.Frame(frame); });
				case "drag":
					return Press(words[1], target => Drag(target, new Vector3(Number(words[2]), Number(words[3]), 0)));
				case "up":
					Input.mouseHeld = false;
					Engine.Frame(frame);
					return "";
				case "key":
					Input.keyDown = Enum.Parse<KeyCode>(words[1]);
					Engine.Frame(frame);
					return "";
				case "wait":
					for(int i = (int)Math.Round(Number(words[1]) / frame); i > 0; i--)
						Engine.Frame(frame);
					return "";
				case "seed":
					UnityEngine.Random.InitState(int.Parse(words[1], CultureInfo.InvariantCulture));
					return "";
				case "show":
					return Show();
			}
		}
		catch(Exception e) when(e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
		}
		return usage;
	}

	/// <summary>
	/// Presses on the named active object for one frame, then goes on with the touch still held.
	/// </summary>
	static string Press(string name, Action<GameObject> then)
	{
		GameObject target = GameObject.Find(name);
		if(target == null)
			return "refused: no active object " + name;
		Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
		if(screen.x < 0 || screen.x > Screen.width || screen.y < 0 || screen.y > Screen.height)
			return "refused: " + name + " is off screen";
		Input.mousePosition = new Vector3(screen.x, screen.y, 0);
		Input.mouseHeld = true;
		Engine.Frame(frame);
		then(target);
		return "";
	}

	/// <summary>
	/// Moves the held touch in small steps, one a frame, to the world point.
	/// </summary>
	static void Drag(GameObject target, Vector3 to)
	{
		Vector3 from = target.transform.position;
		Vector3 way = new Vector3(to.x - from.x, to.y - from.y, 0);
		int steps = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(way.x * way.x + way.y * way.y) / dragStep));
		for(int i = 1; i <= steps; i++)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(from + way * ((float)i / steps));
			Input.mousePosition.z = 0;
			Engine.Frame(frame);
		}
	}

	/// <summary>
	/// The current layout, then a line for each active object: its path, its world position, and
	/// what it shows.
	/// </summary>
	public static string Show()
	{
		var text = new StringBuilder("layout " + GameManager.Instance.gLayout.controller.gameObject.name);
		foreach(GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			Transform t = go.transform;
			text.Append('\n').Append(Path(go)).Append(Format(" ({0:0.00}, {1:0.00}, {2:0.00})", t.position.x, t.position.y, t.position.z));
			if(t.localScale != Vector3.one)
				text.Append(Format(" scale ({0:0.00}, {1:0.00})", t.localScale.x, t.localScale.y));
			if(go.GetComponent<SpriteRenderer>() is SpriteRenderer r)
			{
				text.Append(" sprite ").Append(r.sprite?.name);
				if(r.color.r != 1 || r.color.g != 1 || r.color.b != 1)
					text.Append(Format(" colour ({0:0}, {1:0}, {2:0})", r.color.r * 255, r.color.g * 255, r.color.b * 255));
			}
			if(go.GetComponent<Text>() is Text label)
				text.Append(" text \"").Append(label.text).Append('"');
			if(go.GetComponent<SkeletonAnimation>() is SkeletonAnimation skeleton)
				text.Append(" animation ").Append(skeleton.state.current).Append(" skin ").Append(skeleton.skeleton.skin);
			if(go.GetComponent<Animator>() is Animator animator)
				text.Append(" animator ").Append(animator.enabled ? "playing" : "stopped").Append(string.Concat(animator.parameters.Select(p => " " + p.Key + "=" + p.Value)));
			if(go.GetComponent<ParticleSystem>() is ParticleSystem particles && particles.enableEmission)
				text.Append(" emitting");
			if(go.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying)
				text.Append(" sound ").Append(audio.clip.name).Append(audio.mute ? " muted" : "");
		}
		return text.ToString();
	}

	static string Path(GameObject go)
	{
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}

	static string Format(string format, params object[] values)
	{
		return string.Format(CultureInfo.InvariantCulture, format, values);
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
