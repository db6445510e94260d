/*
 * Prepares translation batches by comparing each production XML under Resources/Localization with
 * its copy in DevLocalization. The strings that are new or need retranslation are written per
 * language into commit_path/LANG/. The DevLocalization copy keeps state between runs:
 * CHANGED_LABEL stays on values awaiting translation until LangXmlUpdater overwrites them. commit
 * must run first, since it sets the static paths and language list that the private methods read;
 * it returns the default-language character count sent for each language.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;

public class LangXmlCommiter : LangXmlBase
{
    #region editing_settings
    /// <summary>
    /// Marker appended to non-default values in the dev copy; any value containing it is exported
    /// in updated_strings with the marker stripped.
    /// </summary>
    private const string CHANGED_LABEL = "C_H_A_N_G_E_D";   
    #endregion

    #region 
    private static string pro_folder_path = null;
    private static string dev_folder_path = null;

    private static string commit_path = null;

    /// <summary>
    /// Accumulates per language across all files of one commit call; it is cleared at the start of
    /// commit and returned to the caller.
    /// </summary>
    private static Dictionary<LanguageCode,long> sum_langs_symbols = new Dictionary<LanguageCode, long>();

    private static List<LanguageCode> commit_langs = null;
    #endregion

    public static Dictionary<LanguageCode, long> commit(string commit_path, List<LanguageCode> commit_langs)
    {
        sum_langs_symbols.Clear();

        LangXmlCommiter.commit_path = commit_path;
        LangXmlCommiter.commit_langs = commit_langs;

        foreach (var lang in commit_langs)
        {
            Dbg.logFormat("LangXmlCommiter.commitlang - {0}, path - {1}",lang, commit_path);
        }

        pro_folder_path = UnityEngine.Application.dataPath + "/Resources/Localization/";
        dev_folder_path = UnityEngine.Application.dataPath + "/DevLocalization/";

        DirectoryInfo dev_dir = new DirectoryInfo(dev_folder_path);
        // Created here so compareProAndDevFiles can write first dev copies into it.
        if(!dev_dir.Exists)
            Directory.CreateDirectory(dev_folder_path);

        FileInfo[] pro_files = findFiles(pro_folder_path,"xml");        //prod files

        Array.ForEach(pro_files, x =>
        {
            compareProAndDevFiles(x.FullName, x.Name);
        });

        return sum_langs_symbols;
    }

    /// <summary>
    /// With no dev copy yet, every production field is exported as new, and the production content
    /// becomes the first dev copy, without markers.
    /// </summary>
    private static void compareProAndDevFiles(string pro_file_path, string file_name)
    {
        Dbg.logFormat("LangXmlCommiter.compareProAndDevFiles: file_name - {0}", file_name);

        var readed_pro_strs = readFieldsFromFile(pro_file_path);

        string dev_file_path = dev_folder_path + file_name;

        if (File.Exists(dev_file_path))
        {
            var readed_dev_strs = readFieldsFromFile(dev_file_path);

            compareProAndDevValues(readed_pro_strs, readed_dev_strs, dev_file_path, file_name);
        }
        else
        {
            writeCommitFiles(readed_pro_strs, null, file_name);

            writeFieldsToFile(readed_pro_strs, dev_file_path);
        }
    }

    /// <summary>
    /// For each production key found in dev: if the default text changed, dev takes the new default
    /// text and every other language is marked. If it is unchanged, any language whose production
    /// text still equals the default (and is not empty) is marked as untranslated. The dev entry
    /// goes to updated_dic when any of its values carries the marker. Keys missing from dev are
    /// added as new with marked copies of the production values. Dev keys no longer in production
    /// stay in the dev file.
    /// </summary>
    private static void compareProAndDevValues(Dictionary<string, List<string>> pro_fields, Dictionary<string, List<string>> dev_fields, string dev_file_path, string file_name)
    {
        Dictionary<string, List<string>> new_dic = new Dictionary<string, List<string>>();
        Dictionary<string, List<string>> updated_dic = new Dictionary<string, List<string>>();

        foreach (var pr_str in pro_fields)
        {
            bool is_old_str = false;

            foreach (var dev_str in dev_fields)
            {
                if (pr_str.Key == dev_str.Key)
                {
                    is_old_str = true;
                    // Example: production RU "Play now" against dev RU "Play": dev RU becomes
                    // "Play now", and dev EN "Play" becomes "Play" + CHANGED_LABEL.
                    if (pr_str.Value[DEFAULT_INDEX] != dev_str.Value[DEFAULT_INDEX])
                    {
                        dev_str.Value[DEFAULT_INDEX] = pr_str.Value[DEFAULT_INDEX];

                        for (int i = 0; i < dev_str.Value.Count; i++)
                        {
                            if (i == DEFAULT_INDEX)
                                continue;

                            dev_str.Value[i] = dev_str.Value[i] += CHANGED_LABEL;
                        }

                        updated_dic.Add(dev_str.Key, dev_str.Value);
                    }
                    else
                    {
                        for (int i = 0; i < pr_str.Value.Count; i++)
                        {
                            if (i == DEFAULT_INDEX)
                                continue;

                            // A translation identical to the default text is taken as not yet
                            // translated.
                            if (pr_str.Value[i] == pr_str.Value[DEFAULT_INDEX] && pr_str.Value[i] != string.Empty)
                            {
                                dev_str.Value[i] = pr_str.Value[i] + CHANGED_LABEL;
                            }
                        }
                        // Also catches markers left by earlier commits whose values have not been
                        // translated since.
                        for (int i = 0; i < dev_str.Value.Count; i++)
                        {
                            if(dev_str.Value[i].Contains(CHANGED_LABEL))
                            {
                                updated_dic.Add(dev_str.Key, dev_str.Value);
                                break;
                            }
                        }
                    }
                }
            }

            if (!is_old_str)
            {
                new_dic.Add(pr_str.Key, pr_str.Value);

                // A separate list is made so the label appended below does not reach the
                // production list held in new_dic, which is exported without markers.
                dev_fields.Add(pr_str.Key, new List<string>(pr_str.Value));

                for (int i = 0; i < dev_fields[pr_str.Key].Count; i++)
                {
                    if (i == DEFAULT_INDEX)
                        continue;

                    dev_fields[pr_str.Key][i] += CHANGED_LABEL;
                }
            }
        }
        writeCommitFiles(new_dic, updated_dic, file_name);

        writeFieldsToFile(dev_fields, dev_file_path);
    }

    /// <summary>
    /// Builds one commit document per language in commit_langs; each field carries its key, the
    /// default-language text and the target-language text. Any new field causes the document to be
    /// written for every language. An updated field counts only for languages whose dev value
    /// carries the marker. updated_fields is null on the first-commit path.
    /// </summary>
    private static void writeCommitFiles(Dictionary<string, List<string>> new_fields, Dictionary<string, List<string>> updated_fields, string file_name)
    {
        foreach (var lang in commit_langs)
        {
            XElement xroot = new XElement(ROOT);
            bool is_comited_lang = false;
            long symbols = 0;

            if (new_fields != null && new_fields.Count > 0)
            {
                Dbg.logFormat("LangXmlCommiter.writeCommitFiles: NEW - {0}, file_name - {1}, lang - {2}",
                                                                    new_fields.Count, file_name,lang);
                is_comited_lang = true;
                XElement xnew_fields = new XElement(NEW_FIELDS);
                xroot.Add(xnew_fields);

                foreach (var str in new_fields)
                {
                    // Index 0 is the default language, so the counted symbols are default-language
                    // characters.
                    symbols += str.Value[0].Length;
                    XElement xfield = new XElement(FIELD);
                    xfield.Add(new XElement(FIELD_NAME, str.Key));
                    xfield.Add(new XElement(LangXmlBase.DEFAULT_LANG.ToString(), str.Value[Array.IndexOf(LangXmlBase.GAME_LANGUAGES, LangXmlBase.DEFAULT_LANG)]));
                    xfield.Add(new XElement(lang.ToString(), str.Value[Array.IndexOf(LangXmlBase.GAME_LANGUAGES, lang)]));
                    xnew_fields.Add(xfield);
                }
            }

            if (updated_fields != null && updated_fields.Count > 0)
            {
                Dbg.logFormat("LangXmlCommiter.writeCommitFiles: UPDATED - {0}, file_name - {1}",
                                                                    updated_fields.Count, file_name);
                 XElement xupdated_fields = new XElement(UPDATED_FIELDS);
                xroot.Add(xupdated_fields);

                foreach (var str in updated_fields)
                {
                    string new_value = str.Value[Array.IndexOf(LangXmlBase.GAME_LANGUAGES, lang)];
                    // This language's value has no marker, so it needs no translation in this
                    // batch.
                    if (!new_value.Contains(CHANGED_LABEL))
                    {
                        continue;
                    }

                    is_comited_lang = true;

                    symbols += str.Value[0].Length;
                    // Removes every occurrence, including markers appended more than once.
                    while (new_value.Contains(CHANGED_LABEL))
                    {
                        new_value = new_value.Replace(CHANGED_LABEL, string.Empty);
                    }

                    XElement xfield = new XElement(FIELD);
                    xfield.Add(new XElement(FIELD_NAME, str.Key));
                    xfield.Add(new XElement(LangXmlBase.DEFAULT_LANG.ToString(), str.Value[Array.IndexOf(LangXmlBase.GAME_LANGUAGES, LangXmlBase.DEFAULT_LANG)]));
                    xfield.Add(new XElement(lang.ToString(), new_value));
                    xupdated_fields.Add(xfield);
                }
            }

            if (is_comited_lang)
            {
                long current_sum = 0;
                // Totals add up over every file of the current commit call.
                if(sum_langs_symbols.TryGetValue(lang,out current_sum))
                {
                    sum_langs_symbols[lang] = current_sum + symbols; 
                }
                else
                {
                    sum_langs_symbols.Add(lang, symbols);
                }

                // Example: commit_path "C:/out" and EN give "C:/out/EN/", which receives a file
                // with the same name as the production file.
                string commit_folder_path = commit_path + "/" + lang + "/";
                DirectoryInfo dir = new DirectoryInfo(commit_folder_path);
                if (!dir.Exists)
                    Directory.CreateDirectory(commit_folder_path);

                XDocument xdoc = new XDocument();
                xdoc.Add(xroot);
                xdoc.Save(commit_folder_path + file_name);
            }
        }
    }
}
