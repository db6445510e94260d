/// <summary>
/// Sends award claims to the main server. getAward and getAwards share the GET_AWARDS layout: a
/// count byte, then an id byte and a level byte for each award.
/// </summary>
public class ServerAwards
{
    //========================================================
    // Отправляет на сервер запрос награды по id и level
    public static
    bool getAward( AwardId award_id, byte award_level )
    {
        ByteArray commons_bytes = new ByteArray();
        // Count of 1, so a single award is sent in the same layout as a one-element getAwards
        // call.
        commons_bytes.writeByte( 1 );
        commons_bytes.writeByte( (byte)award_id );
        commons_bytes.writeByte( award_level );

        return Send.call( CommandFromClient.GET_AWARDS, commons_bytes );
    }


    //========================================================
    public static
    bool getAwards( AwardIdAndLevel[] new_awards )
    {
        // The count must fit the one leading byte, so arrays longer than 255 are rejected and
        // nothing is sent.
        if (new_awards.Length > 255)
        {
            Dbg.logErr( "ServerAwards.getAwards()   new_awards.Length == {0}, Length > byte.MaxValue", new_awards.Length );
            return false;
        }

        ByteArray vec = new ByteArray();

        // Example: 3 awards give a count byte of 3 followed by 6 id/level bytes, 7 bytes in all.
        vec.writeByte( CommonFuncs.intToByte(new_awards.Length) );

        foreach (AwardIdAndLevel newAward in new_awards)
        {
            vec.writeByte( (byte)newAward.award_id );
            vec.writeByte( newAward.level );
        }
            
        return Send.call( CommandFromClient.GET_AWARDS, vec );
    }


    //========================================================
    // Получить приз из календаря на текущие сутки
    public static
    bool getPrizeCalendarAward()
    {
        ByteArray commons_bytes = new ByteArray();

        // An empty but non-null ByteArray is sent here, unlike call_nodata, which passes null.
        return Send.call( CommandFromClient.GET_PRIZE_CALENDAR, commons_bytes );
    }
}
