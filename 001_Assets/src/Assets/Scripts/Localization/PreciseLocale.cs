using System.Globalization;

// регион устройства (двухбуквенный код страны, например "RU"), его получает mind-сервер
public static class PreciseLocale
{
	static string cur_region = string.Empty;

	public static string region
	{
		get { return cur_region; }
	}


	public static void Refresh()
	{
		cur_region = RegionInfo.CurrentRegion.TwoLetterISORegionName;
		Dbg.logFormat( "PreciseLocale.Refresh()   region {0}", cur_region );
	} // end Refresh()

} // end class PreciseLocale
