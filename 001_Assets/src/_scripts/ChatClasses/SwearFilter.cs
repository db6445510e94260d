/*
 * Reports whether a chat message contains any listed substring. The comparison uses the current
 * culture and ignores case. A space is put in front of the text, so entries that begin with a
 * space also match at the message start.
 */
using System.Globalization;
using System.Linq;

public static class SwearFilter
{
    static readonly string[] bad_words = {
        "урод", "чмо",
        " сука", " суки", "сучар",
        " хуй", " хуя", " хуе", "нахуй", "похуй", "похую", "нахуя",
        "жопу", "пизд", "залуп", "пидар", "пидор", "курит", "покурю",
        "ебать", "ебал", "ебло", "ебало", "ебаное", "ебаный", "выебу",
        "блядь", " блять", "гандон", "залуп", "ублюд", "шалав", "шлюх", "дебил", "даун"
    };

    public static bool haveSwearWords(string str)
    {
        var culture = CultureInfo.CurrentCulture;
        // For example, an entry with a leading space matches a word at the very start of the
        // message because of the added space, but does not match the same letters inside a longer
        // word.
        return bad_words.Any(bad_word => culture.CompareInfo.IndexOf(" " + str, bad_word, CompareOptions.IgnoreCase) >= 0);
    }
}
