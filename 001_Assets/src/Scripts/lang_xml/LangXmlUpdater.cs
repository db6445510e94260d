/*
 * Merges translators' returned files into both the DevLocalization and the production
 * Resources/Localization XML files. Files found in the per-language folders are grouped by name,
 * so each XML pair is loaded once and updated for every language that returned it. The pair is
 * written back only if at least one language had entries. A translation is applied only while its
 * default-language text still matches the current one, and it overwrites the value that carried
 * LangXmlCommiter's marker.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;

public class LangXmlUpdater : LangXmlBase
{
    private static string pro_folder_path;
    private static string dev_folder_path = null;
    private static string tra_folder_path;

    /// <summary>
    /// Example: path "C:/tr" with EN and DE gives the folders "C:/tr/EN" and "C:/tr/DE"; setting
    /// tra_folder_path first keeps update from deriving it.
    /// </summary>
    public static void updateAll(List<LanguageCode> all_langs, string path)
    {
        tra_folder_path = path;

        Dictionary<LanguageCode, string> all_folders = new Dictionary<LanguageCode, string>();

        foreach (var lang in all_langs)
        {
            all_folders.Add(lang, path + "/" + lang);
        }

        update(all_folders);
    }

    //first step - get old and new fields
    public static void update(Dictionary<LanguageCode,string> langs_pathes)
    {
        pro_folder_path = UnityEngine.Application.dataPath + "/Resources/Localization/";
        dev_folder_path = UnityEngine.Application.dataPath + "/DevLocalization/";

        Dictionary<string,List<LanguageCode>> filename_all_langs = new Dictionary<string, List<LanguageCode>>();

        foreach (var lang_path in langs_pathes)
        {
            // When update is called directly, the translations root is taken from the first entry
            // by removing "/LANG", so "C:/tr/EN" with EN gives "C:/tr"; every language folder is
            // then read under that root.
            if(tra_folder_path == null)
            {
                tra_folder_path = lang_path.Value.Replace("/" + lang_path.Key, string.Empty);
            }

            FileInfo[] tra_files = findFiles(lang_path.Value, "xml");    //trasnlated files, per lang
            // A missing language folder is skipped instead of stopping the whole update.
            if (tra_files == null)
            {
                continue;
            }

            for (int i = 0; i < tra_files.Length; i++)
            {
                List<LanguageCode> langs = null;
                // Groups languages by file name; for example, Menu.xml found for EN and DE maps to
                // [EN, DE].
                if (filename_all_langs.TryGetValue(tra_files[i].Name, out langs))
                {
                    langs.Add(lang_path.Key);
                }
                else
                {
                    langs = new List<LanguageCode>();
                    langs.Add(lang_path.Key);
                    filename_all_langs.Add(tra_files[i].Name, langs);
                }
            }
        }

        foreach (var filename_all_lang in filename_all_langs)
        {
            string dev_file_path = dev_folder_path + filename_all_lang.Key;
            // Both a dev copy and a production copy are loaded for every translated file name.
            Dictionary<string, List<string>> dev_fields = readFieldsFromFile(dev_file_path);

            string pro_file_path = pro_folder_path + filename_all_lang.Key;
            Dictionary<string, List<string>> pro_fields = readFieldsFromFile(pro_file_path);

            bool pr_dev_changed = false;

            foreach (var lang in filename_all_lang.Value)
            {
                Dictionary<string, List<string>> tra_fields = readTranslatedFields(lang, tra_folder_path + "/" + lang
                                                                                                        + "/" + filename_all_lang.Key);
                if (tra_fields.Count <= 0)      //was not translated
                {
                    continue;
                }
                pr_dev_changed = true;

                // The same translated entries are applied to both dictionaries, which are changed
                // in place.
                dev_fields = addedTranslatedFields(lang, tra_fields, dev_fields);
                pro_fields = addedTranslatedFields(lang, tra_fields, pro_fields);
            }

            if(pr_dev_changed)
            {
                writeFieldsToFile(dev_fields, dev_file_path);
                writeFieldsToFile(pro_fields, pro_file_path);
            }
        }
        // Cleared so the next direct call to update derives the root again from its own paths.
        tra_folder_path = null;
    }

    /// <summary>
    /// If the file is not found, it retries with ".xml" removed from the path. Entries from the
    /// new_strings, updated_strings and old_strings sections all go into one dictionary, so a key
    /// present in two sections makes Add throw.
    /// </summary>
    private static Dictionary<string, List<string>> readTranslatedFields(LanguageCode lang, string fullName)
    {
        XDocument xdoc = null;
        try
        {
            xdoc = XDocument.Load(fullName);
        }
        catch (FileNotFoundException)
        {
            fullName = fullName.Replace(".xml", string.Empty);
            xdoc = XDocument.Load(fullName);
        }
        XElement xroot = xdoc.Root;
     

        Dictionary<string, List<string>> read_dic = new Dictionary<string, List<string>>();

        readTranslatedValues(NEW_FIELDS, xroot, lang, read_dic, fullName);
        readTranslatedValues(UPDATED_FIELDS, xroot, lang, read_dic, fullName);
        readTranslatedValues("old_strings", xroot, lang, read_dic, fullName);
        return read_dic;
    }

    /// <summary>
    /// Each stored list is [default text, translated text]. An entry missing either the
    /// default-language element or the target-language element is logged and skipped.
    /// </summary>
    private static void readTranslatedValues(string type, XElement root, LanguageCode lang, Dictionary<string, List<string>> translated_values, string fullName)
    {
        XElement xnew_fields = root.Element(type);
        if (xnew_fields == null)
        {
            return;
        }
        foreach (var str in xnew_fields.Elements())
        {
            XElement new_field = str.Element(DEFAULT_LANG.ToString());
            string first_value = null;
            if (new_field == null)
            {
                Dbg.logWarning("... readUpdatedStrValuesByType lang {0}, FIELD {1} fullName {2}", lang, str.Element(FIELD_NAME).Value, fullName);
                continue;
            }
            else
            {
                first_value = new_field.Value;
            }

            XElement changed_field = str.Element(lang.ToString());
            string second_value = null;
            if (changed_field == null)
            {
                Dbg.logWarning("... readUpdatedStrValuesByType DEFAULT_LANG {0}, FIELD {1} fullName {2}", lang, str.Element(FIELD_NAME).Value, fullName);
                continue;
            }
            else
            {
                second_value = changed_field.Value;
            }

            string key = str.Element(FIELD_NAME).Value;

            translated_values.Add(key, new List<string>() { first_value, second_value });
        }
    }

    /// <summary>
    /// Writes the translation into the slot at the language's GAME_LANGUAGES index. When the
    /// default text differs, the translation is not applied and is only logged. Translated keys
    /// that are no longer present in old_fields are likewise only logged.
    /// </summary>
    private static Dictionary<string,List<string>> addedTranslatedFields(LanguageCode lang, Dictionary<string,List<string>> translated_fields, Dictionary<string, List<string>> old_fields)
    {
        foreach (var traslatedStr in translated_fields)
        {
            bool is_old_str = false;
            foreach (var dev_str in old_fields)
            {
                if (traslatedStr.Key == dev_str.Key)
                {
                    is_old_str = true;
                    // DEFAULT_INDEX is 0, so it also addresses the default text in the two-item
                    // translated list, whose translation sits at index 1.
                    if (traslatedStr.Value[DEFAULT_INDEX] == dev_str.Value[DEFAULT_INDEX])  //default lang were not changed after translator updated
                    {
                        dev_str.Value[Array.IndexOf(GAME_LANGUAGES, lang)] = traslatedStr.Value[1];
                    }
                    else
                    {
                        Dbg.logFormat("LangXmlUpdater.compareDevAndTraLangs: Translated text is alreadey changed, field = {0}", traslatedStr.Key);
                    }
                    break;
                }
            }
            if (!is_old_str)
            {
                Dbg.logFormat("LangXmlUpdater.compareDevAndTraLangs: Translated text is already removed, field = {0}", traslatedStr.Key);
            }
        }

        return old_fields;
    }
}
