/*
 * Pulls string constants out of the C# sources in Scripts/lang and writes them into the production
 * XML files under Resources/Localization. Each source is scanned line by line for one-line public
 * static string declarations with a quoted value. The result goes to the XML file named by cutting
 * the source name at "S.". A missing XML file is created with the source text in every language.
 * An existing one has its default-language text refreshed and is rebuilt to hold just the keys
 * found in the source.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;

public class LangXmlSynchronizer : LangXmlBase
{
    private static string cs_folder_path = null;
    private static string pro_folder_path;
    /// <summary>
    /// Both folder paths are set here because the per-file steps read them.
    /// </summary>
    public static void sync()
    {
        cs_folder_path = UnityEngine.Application.dataPath + "/Scripts/lang";
        pro_folder_path = UnityEngine.Application.dataPath + "/Resources/Localization/";
        
        FileInfo[] cs_files = findFiles(cs_folder_path,"cs");       

        Array.ForEach(cs_files, x =>
        {
            readCsFile(x);
        });

        Dbg.logFormat("The syncronization complete successful");
    }
    //upp code cs files
    private static void readCsFile(FileInfo cs_info)
    {
        Dictionary<string, string> cs_strs = new Dictionary<string, string>();

        bool is_comenting = false;      //skip comment strings

        using (var reader = new StreamReader(cs_info.FullName))
        {
            string str;
            while ((str = reader.ReadLine()) != null)
            {
                if (is_comenting)
                {
                    if (str.Contains("*/"))
                    {
                        is_comenting = false;
                    }
                    else
                    {
                        continue;
                    }
                }
                if (str.Contains("/*") && !str.Contains("*/"))
                {
                    is_comenting = true;
                }

                if (!str.Contains("public static string "))
                    continue;

                if (str.Contains("//public static string "))
                    continue;

                int idx = str.IndexOf("public static string ") + ("public static string ").Length;
                int last_idx = str.IndexOf("= \"");

                if (last_idx < 0 || idx < 0)
                    continue;

                // The key is the text between the declaration prefix and the first equals sign
                // followed by a quote, trimmed.
                string key_str = str.Substring(idx, last_idx - idx).Trim();

                idx = str.IndexOf("= \"") + ("= \"").Length;
                last_idx = str.IndexOf("\";");

                if (last_idx < 0 || idx < 0)
                    continue;

                // The value runs up to the first quote that is followed by a semicolon.
                string value_str = str.Substring(idx, last_idx - idx).Trim();
                cs_strs.Add(key_str, value_str);
            }
        }

        openXmlFile(cs_strs, cs_info);       // "CbtLgS.cs" -> "CbtLg.xml"
    }

    private static void openXmlFile(Dictionary<string, string> cs_strs, FileInfo cs_file)
    {
        // The XML name is the part before the first "S.", so "MenuS.cs" gives "Menu.xml".
        string xml_name = cs_file.Name.Substring(0, cs_file.Name.IndexOf("S.")) + ".xml";

        string pro_file_path = pro_folder_path + xml_name;

        if (!File.Exists(pro_file_path))
        {
            createXmlFile(cs_strs, pro_file_path);
        }
        else
        {
            editXmlFile(cs_strs, pro_file_path);
        }
    }

    /// <summary>
    /// An empty source produces no file.
    /// </summary>
    private static void createXmlFile(Dictionary<string, string> cs_strs, string path)
    {
        if (cs_strs.Count <= 0)
            return;

        XDocument xdoc = new XDocument();
        XElement xroot = new XElement(ROOT);

        foreach (var cs_str in cs_strs)
        {
            XElement str_el = new XElement(FIELD);
            str_el.Add(new XElement(FIELD_NAME, cs_str.Key));

            // Every language starts with the source text, which LangXmlCommiter later treats as
            // untranslated because it equals the default.
            Array.ForEach(GAME_LANGUAGES, x => str_el.Add(new XElement(x.ToString(), cs_str.Value)));

            xroot.Add(str_el);
        }

        xdoc.Add(xroot);
        xdoc.Save(path);
    }

    private static void editXmlFile(Dictionary<string, string> cs_strs, string pro_file_path)
    {
        try
        {
            Dictionary<string, List<string>> pro_strs = readFieldsFromFile(pro_file_path);      //read all strings with deafult_lang and all other "" strings in file

            // The file is read first, but when no strings were parsed, nothing is written.
            if (cs_strs.Count <= 0)
                return;

            var new_dic = compareCsAndProStrs(cs_strs, pro_strs);     //compare - default lang and other lang always with default lang

            writeFieldsToFile(new_dic, pro_file_path);
        }
        catch (FileNotFoundException)
        {
            Dbg.logWarning("LangXmlSynchronizer.editXmlFile not found file with pass {0}",pro_file_path);
        }
    }

    /// <summary>
    /// Builds the new content from the source keys only, so keys absent from the source are
    /// dropped. A matched key keeps its translations, with the default slot set to the source text.
    /// An unmatched key gets count_words copies of the source text, where count_words is the list
    /// length of the last production entry enumerated. With 7 languages a new key gets 7 copies;
    /// with an empty production file it gets an empty list.
    /// </summary>
    private static Dictionary<string, List<string>> compareCsAndProStrs(Dictionary<string, string> cs_strs, Dictionary<string, List<string>> pro_strs)
    {
        Dictionary<string, List<string>> write_dic = new Dictionary<string, List<string>>();
        foreach (var cs_str in cs_strs)
        {
            int count_words = 0;
            bool is_old_str = false;

            foreach (var pro_str in pro_strs)
            {
                count_words = pro_str.Value.Count;       //save count lang words - "" strings too

                if (cs_str.Key == pro_str.Key)
                {
                    is_old_str = true;
                    if (cs_str.Value != pro_str.Value[DEFAULT_INDEX])
                    {
                        pro_str.Value[DEFAULT_INDEX] = cs_str.Value;
                    }
                    write_dic.Add(pro_str.Key, pro_str.Value);
                }
            }

            if (!is_old_str)
            {
                List<string> str = new List<string>();
                for (int i = 0; i < count_words; i++)
                {
                    str.Add(cs_str.Value);
                }

                write_dic.Add(cs_str.Key, str);
            }
        }

        return write_dic;
    }

    /// <summary>
    /// Reads a nested layout where each inner element has key_name, ru and en children; the result
    /// puts en at index 1 and ru at every other index.
    /// </summary>
    private static Dictionary<string, List<string>> readOldXmlFile(string path)
    {
        XDocument xdoc = XDocument.Load(path);

        Dictionary<string, List<string>> read_dic = new Dictionary<string, List<string>>();
        foreach (var strings in xdoc.Root.Elements())
        {
            foreach (var str in strings.Elements())
            {
                read_dic.Add(str.Element("key_name").Value, new List<string>() { str.Element("ru").Value, str.Element("en").Value, str.Element("ru").Value, str.Element("ru").Value,
                                                                                                                str.Element("ru").Value, str.Element("ru").Value, str.Element("ru").Value });
            }
        }

        return read_dic;
    }
}
