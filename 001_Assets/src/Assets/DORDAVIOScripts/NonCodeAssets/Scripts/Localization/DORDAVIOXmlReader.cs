using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace DORDAVIO.Serialization.XML
{
	/// <summary>
	/// Reads the localization xml (LangXmlBase format: strings / string / field + one element per language)
	/// and sets the public static string fields of a string table to the texts of lang_to_read.
	/// An entry is found by "TypeName.FIELD_NAME". A missing translation gives the text of LangXmlBase.DEFAULT_LANG;
	/// a field without an entry keeps its text.
	/// </summary>
	public class DORDAVIOXmlReader
	{
		public string lang_to_read;

		private readonly Dictionary<string, XElement> entries = new Dictionary<string, XElement>();

		public DORDAVIOXmlReader(byte[] xml, string lang_to_read)
		{
			this.lang_to_read = lang_to_read;

			XDocument xdoc;
			using (MemoryStream ms = new MemoryStream(xml))
			{
				xdoc = XDocument.Load(ms);
			}

			foreach (XElement entry in xdoc.Root.Elements())
			{
				XElement field_name = entry.Element(LangXmlBase.FIELD_NAME);
				if (field_name != null)
					entries[field_name.Value] = entry;
			}
		}

		private static string entryName(string type_name, string field_name)
		{
			return type_name + "." + field_name;
		}

		public void Read(Type type, string type_name)
		{
			foreach (FieldInfo fi in type.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (fi.FieldType != typeof(string) || fi.IsLiteral || fi.IsInitOnly)
					continue;

				XElement entry;
				if (!entries.TryGetValue(entryName(type_name, fi.Name), out entry))
					continue;

				XElement text = string.IsNullOrEmpty(lang_to_read) ? null : entry.Element(lang_to_read);
				if (text == null)
					text = entry.Element(LangXmlBase.DEFAULT_LANG.ToString());
				if (text != null)
					fi.SetValue(null, text.Value);
			}
		}
	}
}
