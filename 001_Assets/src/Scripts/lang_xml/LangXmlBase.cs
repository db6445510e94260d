/*
 * Shared helpers for the localization XML tools: a fixed language order, the XML element names,
 * and methods that read and write a key-to-values dictionary. Each value list holds one string per
 * language, in GAME_LANGUAGES order. Subclasses find candidate files with findFiles, load them
 * with readFieldsFromFile, change the lists in place and save them with writeFieldsToFile, so a
 * list index also serves as a language index. calcAllSymbols uses the same reader to total the
 * length of the default-language text.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class LangXmlBase
{
    public static readonly LanguageCode DEFAULT_LANG = LanguageCode.RU;

    /// <summary>
    /// Each code's position here is the list index used in every field value list; with RU first,
    /// DEFAULT_INDEX evaluates to 0.
    /// </summary>
    public static readonly LanguageCode[] GAME_LANGUAGES = { LanguageCode.RU, LanguageCode.EN, LanguageCode.ES, LanguageCode.DE,
                                                        LanguageCode.FR, LanguageCode.IT, LanguageCode.PT };

    /// <summary>
    /// Follows the order of GAME_LANGUAGES, so each member's numeric value equals the list index of
    /// that language.
    /// </summary>
    public enum SupportedLanguages
    {//refresh if change settings.supported_languages
        RU,     //0
        EN,      //1
        ES,      //2
        DE,      //3
        FR,      //4
        IT,      //5
        PT       //6
    }

    public static readonly int DEFAULT_INDEX = Array.IndexOf(GAME_LANGUAGES, DEFAULT_LANG);

    /// <summary>
    /// Section element names in the commit files that LangXmlCommiter writes and LangXmlUpdater
    /// reads back.
    /// </summary>
    protected const string NEW_FIELDS = "new_strings";
    protected const string UPDATED_FIELDS = "updated_strings";

    protected const string ROOT = "strings";
    protected const string FIELD = "string";
    public const string FIELD_NAME = "field";


    /// <summary>
    /// Adds up the default-language text length of every field in the XML files under
    /// Localization/PrevProduction beside the Assets folder; the project root comes from removing
    /// "/Assets" from Application.dataPath. Example: two files holding 120 and 80 characters of RU
    /// text return 200.
    /// </summary>
    public static long calcAllSymbols()
    {
        long sum = 0;

        string path = Application.dataPath.Replace("/Assets", string.Empty) + "/Localization/PrevProduction/";

        FileInfo[] files = findFiles(path, "xml");

        foreach (var file in files)
        {
            long sum_in_file = 0;
            var fileds = readFieldsFromFile(file.FullName);

            foreach (var filed in fileds)
            {
                sum_in_file += filed.Value[LangXmlBase.DEFAULT_INDEX].Length;
            }

            Dbg.logFormat("{0}, sum_in_file {1}", file.Name,sum_in_file);
            sum += sum_in_file;
        }

        return sum;
    }

    /// <summary>
    /// Writes
    /// &lt;strings&gt;&lt;string&gt;&lt;field&gt;key&lt;/field&gt;&lt;RU&gt;…&lt;/RU&gt;…&lt;/string&gt;&lt;/strings&gt;
    /// and overwrites the file at path. It writes only as many language elements as the list has
    /// entries, in GAME_LANGUAGES order, so a list of two values yields RU and EN only.
    /// </summary>
    protected static void writeFieldsToFile(Dictionary<string,List<string>> filelds, string path)
    {
        XDocument xdoc = new XDocument();
        XElement xroot = new XElement(ROOT);

        int count_values = 0;
        foreach (var field in filelds)
        {
            XElement xfield = new XElement(FIELD);
            xfield.Add(new XElement(FIELD_NAME,field.Key));
            for (int i = 0; i < GAME_LANGUAGES.Length; i++)
            {
                if(field.Value.Count > i)
                {
                    xfield.Add(new XElement(GAME_LANGUAGES[i].ToString(),field.Value[i]));
                    count_values++;
                }
            }
            xroot.Add(xfield);
        }

        UnityEngine.Debug.LogFormat("LangXmlBase.writeXmlFile fieilds - {0}, values {1}",filelds.Count,count_values);

        xdoc.Add(xroot);
        xdoc.Save(path);
    }

    /// <summary>
    /// Reads the layout that writeFieldsToFile produces. Language elements are appended in
    /// GAME_LANGUAGES order and absent ones are skipped, so the values after a gap move down one
    /// index. A repeated field name makes Dictionary.Add throw.
    /// </summary>
    protected static Dictionary<string, List<string>> readFieldsFromFile(string path)
    {
        XDocument xdoc = XDocument.Load(path);

        Dictionary<string, List<string>> read_dic = new Dictionary<string, List<string>>();
        int count_values = 0;
        foreach (var field in xdoc.Root.Elements())
        {
            List<string> value = new List<string>();
            foreach (var language in LangXmlBase.GAME_LANGUAGES)
            {
                var lang_el = field.Element(language.ToString());
                if (lang_el != null)
                {
                    value.Add(lang_el.Value);
                    count_values++;
                }
            }

            read_dic.Add(field.Element(FIELD_NAME).Value, value);
        }

        UnityEngine.Debug.LogFormat("LangXmlBase.readXmlFile: fieilds - {0}, values {1}", read_dic.Count, count_values);

        return read_dic;
    }

    /// <summary>
    /// Logs a warning and returns null when the folder does not exist; otherwise returns the
    /// folder's direct files that pass checkFileName.
    /// </summary>
    protected static FileInfo[] findFiles(string folder_path, string file_dimansion)
    {
        DirectoryInfo old_dir = new DirectoryInfo(folder_path);
        if (!old_dir.Exists)
        {
            UnityEngine.Debug.LogWarningFormat("LangXmlSynchronizer.findAllCsLangFiles# cant found Directory with path {0}", folder_path);
            return null;
        }

        FileInfo[] files = Array.FindAll(old_dir.GetFiles(), x => checkFileName(x.Name, file_dimansion));

        Array.ForEach(files, (x) =>
        {
            UnityEngine.Debug.LogFormat("!{1} file - {0}", x.Name,file_dimansion);
        });

        return files;
    }

    /// <summary>
    /// Matches by substring: "Menu.xml" passes for "xml", while "Menu.xml.meta" and "Old_Menu.xml"
    /// are rejected.
    /// </summary>
    private static bool checkFileName(string file_name, string file_dimansion)
    {
        if (file_name.Contains(file_dimansion) && !file_name.Contains("meta") && !file_name.Contains("_"))
            return true;
        else
            return false;
    }
}
