using System.Text;

// Texts that the screens show: the word that goes with a count (the forms of CommonS for 1, 2-4 and 5+),
// VIP levels, bank prices and roman numbers.
public static class CommonUIFuncs
{
	private static readonly int[] roman_values = { 100, 90, 50, 40, 10, 9, 5, 4, 1 };
	private static readonly string[] roman_digits = { "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

	// The form of a word for the count: one (1, 21, 31...), few (2-4, 22-24...) or many (0, 5-20, 25-30...).
	private static string countWord(int count, string one, string few, string many)
	{
		int last_two = System.Math.Abs(count) % 100;
		int last = last_two % 10;
		if (last_two >= 10 && last_two <= 20)
		{
			return many;
		}
		if (last == 1)
		{
			return one;
		}
		if (last >= 2 && last <= 4)
		{
			return few;
		}
		return many;
	}

	public static string movesCountTxt(int count)
	{
		return countWord(count, CommonS.STEP1, CommonS.STEP2, CommonS.STEP3);
	}

	public static string timesTxt(int count)
	{
		return countWord(count, CommonS.TIMES1, CommonS.TIMES2, CommonS.TIMES3);
	}

	public static string gemsTxt(int count)
	{
		return countWord(count, CommonS.GEMS1, CommonS.GEMS2, CommonS.GEMS3);
	}

	public static string gemChestTxt(int count)
	{
		return countWord(count, CommonS.GEM_CHEST1, CommonS.GEM_CHEST2, CommonS.GEM_CHEST3);
	}

	public static string crystalsChestTxt(int count)
	{
		return countWord(count, CommonS.CRYSTAL_CHEST1, CommonS.CRYSTAL_CHEST2, CommonS.CRYSTAL_CHEST3);
	}

	public static string secondsTxt(this int count)
	{
		return countWord(count, CommonS.SECOND1, CommonS.SECOND2, CommonS.SECOND3);
	}

	public static string minutesTxt(this int count)
	{
		return countWord(count, CommonS.MINUTE1, CommonS.MINUTE2, CommonS.MINUTE3);
	}

	public static string hoursTxt(this int count)
	{
		return countWord(count, CommonS.HOUR1, CommonS.HOUR2, CommonS.HOUR3);
	}

	public static string daysTxt(this int count)
	{
		return countWord(count, CommonS.DAY1, CommonS.DAY2, CommonS.DAY3);
	}

	public static string vipLevel(int level)
	{
		return string.Format("VIP {0}", level);
	}

	// Bank prices are whole dollars.
	public static string getBankUsdFormat(int usd)
	{
		return string.Format("${0}", usd);
	}

	public static string getRomanNumber(byte number)
	{
		StringBuilder roman = new StringBuilder();
		int rest = number;
		for (int i = 0; i < roman_values.Length; i++)
		{
			while (rest >= roman_values[i])
			{
				roman.Append(roman_digits[i]);
				rest -= roman_values[i];
			}
		}
		return roman.ToString();
	}
}
