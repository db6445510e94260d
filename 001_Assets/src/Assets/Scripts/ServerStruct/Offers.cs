/*
 * Keeps a player's store-offer state, filled from the server stream by fromBytes and then queried
 * by the UI. Purchases are kept as bitmasks, one byte per offer family; each is*Bought check maps
 * an offer id to its bit through a private switch and then tests that bit. Time checks compare
 * stored end or start times with MyTime.curTime. The TimeSpan properties turn the remaining time
 * into seconds through MyTime.secondsFromCurTimeToNextCurTime, and the limited offer uses a fixed
 * window counted from when it was first shown.
 */
using System;

public class Offers
{
    /// <summary>
    /// Bit i set means the offer that basicDisposableMaskIdx maps to bit i was bought; the other
    /// three bytes below follow the same scheme with their own mapping.
    /// </summary>
    public byte basic_disposable_bought = 0;
    public byte disposable_bought = 0;
    public byte hot_offers_bought = 0;
    public byte limit_offers_bought = 0;

    public LimitedOfferId current_limited_offer_id = LimitedOfferId.LOI_DEFAULT;
    /// <summary>
    /// Zero means the limited offer has not been shown yet; isLimitedOfferShown and both
    /// limited-offer properties rely on that.
    /// </summary>
    public ulong limited_offer_shown_time = 0;

    public ulong show_hot_cheap_end_time = 0;
    public ulong show_hot_expensive_end_time = 0;


    /// <summary>
    /// Field order and widths must match the server layout: four bytes, one UInt16, then three
    /// UInt64 values, 30 bytes in all.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        basic_disposable_bought    = bytes.ReadByte();
        disposable_bought          = bytes.ReadByte();
        hot_offers_bought          = bytes.ReadByte();
        limit_offers_bought        = bytes.ReadByte();

        current_limited_offer_id   = (LimitedOfferId)bytes.ReadUInt16();
        limited_offer_shown_time   = bytes.ReadUInt64();

        show_hot_cheap_end_time     = bytes.ReadUInt64();
        show_hot_expensive_end_time = bytes.ReadUInt64();
    }

    public bool isBasicDisposableBought(BasicDisposableOfferId basic_disposable_id)
    {
        int idx = basicDisposableMaskIdx(basic_disposable_id);
        bool is_bought = (basic_disposable_bought & (1 << idx)) != 0;
        return is_bought;
    }

    public bool isDisposableBought(DisposableOfferId disposable_offer_id)
    {
        int idx = disposableMaskIdx(disposable_offer_id);
        bool is_bought = (disposable_bought & (1 << idx)) != 0;
        return is_bought;
    }

    public bool isHotCheapShowTime()
    {
        // The comparison is inclusive, so the offers still count as shown at the exact end time.
        return MyTime.curTime <= show_hot_cheap_end_time;
    }

    public bool isHotExpensiveShowTime()
    {
        return MyTime.curTime <= show_hot_expensive_end_time;
    }

    public TimeSpan timeToEndHotCheapOffers
    {
        get {
            float seconds = MyTime.secondsFromCurTimeToNextCurTime(show_hot_cheap_end_time);
            // The range test keeps TimeSpan.FromSeconds from receiving a value it cannot
            // represent; outside show time or outside that range the result is a zero span.
            return (isHotCheapShowTime() && seconds <= TimeSpan.MaxValue.TotalSeconds && seconds >= TimeSpan.MinValue.TotalSeconds)
                ? TimeSpan.FromSeconds(seconds) : new TimeSpan();
        }
    }

    public TimeSpan timeToEndHotExpensiveOffers
    {
        get {
            float seconds = MyTime.secondsFromCurTimeToNextCurTime(show_hot_expensive_end_time);
            return (isHotExpensiveShowTime() && seconds <= TimeSpan.MaxValue.TotalSeconds && seconds >= TimeSpan.MinValue.TotalSeconds)
                ? TimeSpan.FromSeconds(seconds) : new TimeSpan();
        }
    }

    public TimeSpan timeToEndLimitedOffer
    {
        get {
            // Order matters: an unavailable offer gives zero, an offer not yet shown reports its
            // full 86400 seconds, and only a shown offer counts down to limited_offer_shown_time
            // plus 864000 curTime units.
            if (!isLimitedOfferAvailable) return TimeSpan.Zero;
            if (!isLimitedOfferShown()) return TimeSpan.FromSeconds(86400d);
            ulong end_time = limited_offer_shown_time + 864000ul;
            return TimeSpan.FromSeconds(MyTime.secondsFromCurTimeToNextCurTime(end_time));
        }
    }

    public bool isLimitedOfferAvailable
    {
        get {
            if (current_limited_offer_id == LimitedOfferId.LOI_DEFAULT) return false;
            if (!isLimitedOfferShown()) return true;
            // The first test catches a shown time ahead of the clock before the unsigned
            // subtraction, which would otherwise wrap to a huge value; for example, shown at
            // 1000000 with now at 1500000 gives a difference of 500000, within 864000, so the
            // offer stays available.
            if (limited_offer_shown_time > MyTime.curTime || MyTime.curTime - limited_offer_shown_time <= 864000ul)
                return true;
            return false;
        }
    }

    public bool isLimitedOfferShown()
    {
        return limited_offer_shown_time != 0;
    }

    public bool isHotOfferBought(HotOfferId hot_offer_id)
    {
        int idx = hotOfferMaskIdx(hot_offer_id);
        bool is_bought = (hot_offers_bought & (1 << idx)) != 0;
        return is_bought;
    }

    public bool isLimitedOfferBought(LimitedOfferId limited_offer_id)
    {
        int idx = limitedOfferMaskIdx(limited_offer_id);
        bool is_bought = (limit_offers_bought & (1 << idx)) != 0;
        return is_bought;
    }


    /// <summary>
    /// BDOI_2 to BDOI_6 map to bits 1 to 5, so this mapping leaves bit 0 unused; BDOI_DEFAULT and
    /// unknown ids log an error.
    /// </summary>
    private static int basicDisposableMaskIdx(BasicDisposableOfferId basic_disposable_id)
    {
        switch (basic_disposable_id)
        {
            case BasicDisposableOfferId.BDOI_DEFAULT: break;

            case BasicDisposableOfferId.BDOI_2:       return 1;
            case BasicDisposableOfferId.BDOI_3:       return 2;
            case BasicDisposableOfferId.BDOI_4:       return 3;
            case BasicDisposableOfferId.BDOI_5:       return 4;
            case BasicDisposableOfferId.BDOI_6:       return 5;
        }
        Dbg.logErr("Offers.basicDisposableMaskIdx( basic_disposable_id {0} )   wrong basic_disposable_id", basic_disposable_id);
        return 0xFF;
    }

    /// <summary>
    /// DOI_1 to DOI_3 take bits 0 to 2 of disposable_bought.
    /// </summary>
    private static int disposableMaskIdx(DisposableOfferId disposable_offer_id)
    {
        switch (disposable_offer_id)
        {
            case DisposableOfferId.DOI_DEFAULT: break;

            case DisposableOfferId.DOI_1:       return 0;
            case DisposableOfferId.DOI_2:       return 1;
            case DisposableOfferId.DOI_3:       return 2;
        }
        Dbg.logErr("Offers.disposableMaskIdx( disposable_offer_id {0} )   wrong disposable_offer_id", disposable_offer_id);
        return 0xFF;
    }

    /// <summary>
    /// Cheap offers fill bits 0–3 and expensive ones bits 4–7, so all eight bits of
    /// hot_offers_bought are in use; for example, HOI_EXPENSIVE_2 tests bit 5, mask 0x20.
    /// </summary>
    private static int hotOfferMaskIdx(HotOfferId hot_offer_id)
    {
        switch (hot_offer_id)
        {
            case HotOfferId.HOI_DEFAULT: break;

            case HotOfferId.HOI_CHEAP_1: return 0;
            case HotOfferId.HOI_CHEAP_2: return 1;
            case HotOfferId.HOI_CHEAP_3: return 2;
            case HotOfferId.HOI_CHEAP_4: return 3;
            
            case HotOfferId.HOI_EXPENSIVE_1: return 4;
            case HotOfferId.HOI_EXPENSIVE_2: return 5;
            case HotOfferId.HOI_EXPENSIVE_3: return 6;
            case HotOfferId.HOI_EXPENSIVE_4: return 7;
        }
        Dbg.logErr("Offers.hotOfferMaskIdx( hot_offer_id {0} )  wrong hot_offer_id", hot_offer_id);
        return 0xFF;
    }

    /// <summary>
    /// Only LOI_1 has a bit, bit 0 of limit_offers_bought.
    /// </summary>
    private static int limitedOfferMaskIdx(LimitedOfferId limited_offer_id)
    {
        switch (limited_offer_id)
        {
            case LimitedOfferId.LOI_DEFAULT: break;

            case LimitedOfferId.LOI_1:       return 0;
        }
        Dbg.logErr("Offers.limitedOfferMaskIdx( limited_offer_id {0} )   wrong limited_offer_id", limited_offer_id);
        return 0xFF;
    }
}
