/// <summary>
/// Keeps the crusade map title and twenty-one name/description pairs, numbered M00 to M20, as
/// public static strings laid out like BossesS. None of the pairs has format items, so each is
/// shown exactly as assigned. The fields are static and not readonly, so an assignment changes the
/// text for every later reader.
/// </summary>
public struct CrusadeS
{
	public static string CRUSADE_TITTLE = "Карта Походов";

    /// <summary>
    /// Each NAME field is paired with the DESCR field of the same zero-padded two-digit number,
    /// e.g. M00_NAME with M00_DESCR.
    /// </summary>
    public static string M00_NAME = "";
    public static string M00_DESCR = "";

    public static string M01_NAME = "";
    public static string M01_DESCR = "";

    public static string M02_NAME = "";
    public static string M02_DESCR = "";

    public static string M03_NAME = "";
    public static string M03_DESCR = "";

    public static string M04_NAME = "";
    public static string M04_DESCR = "";

    public static string M05_NAME = "";
    public static string M05_DESCR = "";

    public static string M06_NAME = "";
    public static string M06_DESCR = "";

    public static string M07_NAME = "";
    public static string M07_DESCR = "";

    public static string M08_NAME = "";
    public static string M08_DESCR = "";

    public static string M09_NAME = "";
    public static string M09_DESCR = "";

    public static string M10_NAME = "";
    public static string M10_DESCR = "";

    public static string M11_NAME = "";
    public static string M11_DESCR = "";

    public static string M12_NAME = "";
    public static string M12_DESCR = "";

    public static string M13_NAME = "";
    public static string M13_DESCR = "";

    public static string M14_NAME = "";
    public static string M14_DESCR = "";

    public static string M15_NAME = "";
    public static string M15_DESCR = "";

    public static string M16_NAME = "";
    public static string M16_DESCR = "";

    public static string M17_NAME = "";
    public static string M17_DESCR = "";

    public static string M18_NAME = "";
    public static string M18_DESCR = "";

    public static string M19_NAME = "";
    public static string M19_DESCR = "";

    public static string M20_NAME = "";
    public static string M20_DESCR = "";
}
