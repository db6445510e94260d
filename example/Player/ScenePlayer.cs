// The example player: plays the Unity player's part for the game. BuildScene makes the first scene (the root
// objects the game looks up by name, as blank placeholders, the scene-wide components and Starter); Run takes
// one plain command:
//   click PATH        taps the tk2dUIItem at PATH
//   type PATH TEXT    types TEXT into the tk2dUITextInput at PATH (then the keyboard's "done")
//   step SECONDS      runs the frame loop that long, in step with the clock (the servers answer in real time)
//   tree [PATH]       prints the active objects under PATH (all roots when none) with their texts
//   quit              ends
// A PATH is the names of the GameObjects from a root down, e.g. DialogsCont/DLGPrepareSettingLit/btn_ok.
// Blank lines and lines starting with '#' are skipped.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
	public class ScenePlayer
	{
		public const float FRAME_TIME = 0.02f;

		readonly TextWriter output;

		public ScenePlayer(TextWriter output)
		{
			this.output = output;
		}

		// The first scene: placeholder roots the game finds by name, the cameras, the managers and the
		// scene-wide components, and Starter (on Managers, where the language dialog looks for it).
		public void BuildScene()
		{
			foreach (string name in new[] { "Root2D", "3D", "DialogsCont", "BlackoutCont", "FlyObjRoot" })
				new GameObject(name) { isPlaceholder = true };
			// the UI camera, and under it the one that the dialogs showing 3D over the UI turn on
			GameObject camera_2d = new GameObject("tk2dCamera") { isPlaceholder = true };
			camera_2d.AddComponent<tk2dCamera>();
			GameObject camera_upper = new GameObject("tk2dCameraUpper3D") { isPlaceholder = true };
			camera_upper.transform.SetParent(camera_2d.transform, false);
			camera_upper.AddComponent<tk2dCamera>();
			camera_upper.SetActive(false);
			GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			// the managers that Managers fetches, and those that nothing fetches but that listen from the start
			GameObject managers = new GameObject("Managers") { isPlaceholder = true };
			managers.AddComponent<SceneManager>();
			managers.AddComponent<CameraManager>();
			managers.AddComponent<LoaderManager>();
			managers.AddComponent<DlgManager>();
			managers.AddComponent<TipManager>();
			managers.AddComponent<SpriteHelper>();
			managers.AddComponent<ParticleHelper>();
			managers.AddComponent<AudioManager>();
			managers.AddComponent<TutorialManager>();
			managers.AddComponent<HelpManager>();
			managers.AddComponent<UpdatedInfoManager>();
			managers.AddComponent<ClientEventManagerBase>();
			managers.AddComponent<NetworkErrorProcessor>();
			managers.AddComponent<Starter>();
			// the up panel is on its container from the start: it listens for the player's data
			Managers.scnManager().upCont.AddComponent<UpPanelUI>();
		}

		// Runs one command; false after quit.
		public bool Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return true;
			string[] parts = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
			string argument = parts.Length > 1 ? parts[1] : null;
			output.WriteLine("> " + line);
			switch (parts[0])
			{
				case "click":
					tk2dUIItem item = component<tk2dUIItem>(argument);
					if (item != null)
						item.SimulateClick();
					break;
				case "type":
					tk2dUITextInput input = component<tk2dUITextInput>(argument);
					if (input != null)
					{
						input.SetFocus(true);
						input.Text = parts.Length > 2 ? parts[2] : "";
						input.SetFocus(false);
					}
					break;
				case "step":
					Step(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "tree":
					output.Write(Tree(argument));
					break;
				case "quit":
					return false;
				default:
					output.WriteLine("unknown command: " + parts[0]);
					break;
			}
			return !Application.isQuitting;
		}

		// Frames of FRAME_TIME for that many seconds, no faster than the clock.
		public void Step(float seconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			for (int frame = 1; frame * FRAME_TIME <= seconds + 1e-4f && !Application.isQuitting; frame++)
			{
				EngineLoop.Step(FRAME_TIME);
				int ahead = (int)(frame * FRAME_TIME * 1000 - clock.ElapsedMilliseconds);
				if (ahead > 0)
					Thread.Sleep(ahead);
			}
		}

		public void Quit()
		{
			EngineLoop.SendApplicationQuit();
		}

		// The active object at PATH, or null.
		public static GameObject Find(string path)
		{
			return string.IsNullOrEmpty(path) ? null : GameObject.Find("/" + path.Trim('/'));
		}

		T component<T>(string path) where T : Component
		{
			GameObject go = Find(path);
			T found = go == null ? null : existing<T>(go);
			if (found == null)
				output.WriteLine("no active " + typeof(T).Name + " at " + path);
			return found;
		}

		// The component the object has (GetComponent would add it to a placeholder).
		static T existing<T>(GameObject go) where T : Component
		{
			T[] found = go.GetComponents<T>();
			return found.Length > 0 ? found[0] : null;
		}

		// The active objects under PATH (every root when null), one a line, indented by depth: the name, the
		// text of its tk2dTextMesh or tk2dUITextInput, and [click] for a tk2dUIItem.
		public static string Tree(string path)
		{
			StringBuilder text = new StringBuilder();
			if (path == null)
			{
				foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
					if (t.parent == null)
						tree(t, 0, text);
			}
			else
			{
				GameObject go = Find(path);
				if (go != null)
					tree(go.transform, 0, text);
			}
			return text.ToString();
		}

		static void tree(Transform t, int depth, StringBuilder text)
		{
			if (!t.gameObject.activeSelf)
				return;
			text.Append(' ', depth * 2).Append(t.name);
			tk2dTextMesh mesh = existing<tk2dTextMesh>(t.gameObject);
			if (mesh != null && !string.IsNullOrEmpty(mesh.text))
				text.Append(" \"").Append(mesh.text.Replace("\n", "\\n")).Append('"');
			tk2dUITextInput input = existing<tk2dUITextInput>(t.gameObject);
			if (input != null)
				text.Append(" [input \"").Append(input.Text).Append("\"]");
			if (existing<tk2dUIItem>(t.gameObject) != null)
				text.Append(" [click]");
			text.Append('\n');
			foreach (Transform child in t)
				tree(child, depth + 1, text);
		}
	}
}
