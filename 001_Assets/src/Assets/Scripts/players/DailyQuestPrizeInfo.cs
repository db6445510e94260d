/*
 * Reads a daily prize's type and required points before the base award data, so this order must
 * match the stream.
 */
using UnityEngine;

public class DailyQuestPrizeInfo : AwardStaticInfo
{
    public DailyQuestInfo.DailyQuestPrizeType prize_type;
    public short need_progress_points;

    public DailyQuestPrizeInfo()
    {

    }

    public override void fromBytes(MyBinaryReader bytes)
    {
        prize_type = (DailyQuestInfo.DailyQuestPrizeType)bytes.ReadByte();
        need_progress_points = bytes.ReadInt16();

        base.fromBytes(bytes);
    }
}
