// The lang-xml tools of the Unity editor, run as the editor's menu runs them, on a copy of the game's string
// tables: LangXmlSynchronizer writes the tables' texts into the xml of Resources/Localization, LangXmlCommiter writes
// what is new or changed for the translators (and keeps the last sent texts in DevLocalization), LangXmlUpdater takes
// the translations back. The editor's part: a project folder whose Assets (UNITY_ASSETS_PATH, the editor's
// Application.dataPath) hold the tables in Scripts/lang; the translator's part: one text translated.
//   GAME_SERVER_HOST=127.0.0.1 dotnet run --project example/LangXml [-- FOLDER]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace LangXml
{
	static class Program
	{
		const string TABLE = "Settings";
		const string FIELD = "DLG_SETTING_TITLE";

		static int Main(string[] args)
		{
			string project = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "langxml-" + Guid.NewGuid().ToString("N")));
			string assets = Path.Combine(project, "Assets");
			string commit = Path.Combine(project, "Commit");
			Directory.CreateDirectory(Path.Combine(assets, "Scripts", "lang"));
			Directory.CreateDirectory(Path.Combine(assets, "Resources", "Localization"));
			foreach (string table in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StringTables"), "*S.cs"))
				File.Copy(table, Path.Combine(assets, "Scripts", "lang", Path.GetFileName(table)), true);
			Environment.SetEnvironmentVariable("UNITY_ASSETS_PATH", assets);
			Console.WriteLine("project " + project);

			Console.WriteLine("== LangXmlSynchronizer.sync(): the string tables into Resources/Localization");
			LangXmlSynchronizer.sync();
			list(Path.Combine(assets, "Resources", "Localization"));
			show(Path.Combine(assets, "Resources", "Localization", TABLE + ".xml"));

			Console.WriteLine("== LangXmlCommiter.commit(): what the English translator gets");
			LangXmlCommiter.commit(commit, new List<LanguageCode> { LanguageCode.EN });
			list(Path.Combine(commit, "EN"));
			string sent = Path.Combine(commit, "EN", TABLE + ".xml");
			show(sent);

			Console.WriteLine("== the translator's part: the text translated");
			XDocument translated = XDocument.Load(sent);
			field(translated).Element(LanguageCode.EN.ToString()).Value = "Settings";
			translated.Save(sent);
			show(sent);

			Console.WriteLine("== LangXmlUpdater.updateAll(): the translation back into Resources/Localization and DevLocalization");
			LangXmlUpdater.updateAll(new List<LanguageCode> { LanguageCode.EN }, commit);
			show(Path.Combine(assets, "Resources", "Localization", TABLE + ".xml"));
			show(Path.Combine(assets, "DevLocalization", TABLE + ".xml"));
			return 0;
		}

		// the files of a folder, with the number of texts each holds
		static void list(string folder)
		{
			foreach (string file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
				Console.WriteLine("  {0}: {1} texts", Path.GetFileName(file), XDocument.Load(file).Descendants(LangXmlBase.FIELD_NAME).Count());
		}

		// the xml of the one text followed through the tools
		static void show(string file)
		{
			Console.WriteLine(Path.GetFileName(Path.GetDirectoryName(file)) + "/" + Path.GetFileName(file) + ":");
			Console.WriteLine(field(XDocument.Load(file)));
		}

		static XElement field(XDocument xml)
		{
			return xml.Descendants(LangXmlBase.FIELD_NAME).First(f => f.Value == FIELD).Parent;
		}
	}
}
