/*
 * Holds two independent subscriptions, a base one and a hot one, each stored as an id and a start
 * time, plus bonus counters read from the server. Each is active while its start time plus the
 * duration BankModel gives for its id is still ahead of MyTime.curTime. The TimeSpan properties
 * report the rest of that window and fall back to zero when the subscription is inactive.
 */
using System;

public class Subscriptions
{
    public SubscriptionId cur_subscription_id = SubscriptionId.SUBS_DEFAULT;
    public ulong subscription_start_time = 0;
    public SubscriptionId cur_hot_subscription_id = SubscriptionId.SUBS_DEFAULT;
    public ulong hot_subscription_start_time = 0;
    public int crystal_bonus_for_subscription = 0;
    public int raid_ticket_bonus_for_subscription = 0;
    public short bonus_for_days = 0;

    /// <summary>
    /// Read order fixes the layout: UInt16, UInt64, UInt16, UInt64, Int32, Int32, Int16, 30 bytes
    /// in total.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        cur_subscription_id = (SubscriptionId)bytes.ReadUInt16();
        subscription_start_time = bytes.ReadUInt64();
        cur_hot_subscription_id = (SubscriptionId)bytes.ReadUInt16();
        hot_subscription_start_time = bytes.ReadUInt64();
        crystal_bonus_for_subscription = bytes.ReadInt32();
        raid_ticket_bonus_for_subscription = bytes.ReadInt32();
        bonus_for_days = bytes.ReadInt16();
    }

    public TimeSpan timeToEndCurHotSubscriptions
    {
        get {
            if (!isHotSubscribed()) return new TimeSpan();
            ulong server_range = BankModel.subscriptionRangeInServerTime(cur_hot_subscription_id);
            // Computes the same end time that isHotSubscribed just checked, then converts its
            // distance from now to seconds.
            float seconds = MyTime.secondsFromCurTimeToNextCurTime(hot_subscription_start_time + server_range);
            return TimeSpan.FromSeconds(seconds);
        }
    }

    public bool isSubscribed()
    {
        return isSubscriptionValid(cur_subscription_id, subscription_start_time);
    }

    public bool isHotSubscribed()
    {
        return isSubscriptionValid(cur_hot_subscription_id, hot_subscription_start_time);
    }

    public bool hasBonusesForSubscriptions()
    {
        // True when either bonus is nonzero; bonus_for_days is not considered.
        return crystal_bonus_for_subscription != 0 || raid_ticket_bonus_for_subscription != 0;
    }

    /// <summary>
    /// The parameter hides the field of the same name, so the hot check passes its own start time
    /// here. SUBS_DEFAULT counts as no subscription, and the end time is exclusive: start 100 plus
    /// range 50 is already expired at curTime 150.
    /// </summary>
    private bool isSubscriptionValid(SubscriptionId subscription_id, ulong subscription_start_time)
    {
        if (subscription_id == SubscriptionId.SUBS_DEFAULT) return false;
        ulong server_range = BankModel.subscriptionRangeInServerTime(subscription_id);
        if (subscription_start_time + server_range > MyTime.curTime) return true;
        return false;
    }

    public TimeSpan timeToEndBaseSubscriptions
    {
        get {
            if (!isSubscribed()) return new TimeSpan();
            ulong server_range = BankModel.subscriptionRangeInServerTime(cur_subscription_id);
            float seconds = MyTime.secondsFromCurTimeToNextCurTime(subscription_start_time + server_range);
            return TimeSpan.FromSeconds(seconds);
        }
    }

    public override string ToString()
    {
        string str = string.Format("cur_subscription_id {0}  subscription_start_time {1}  cur_hot_subscription_id {2}  hot_subscription_start_time {3}"
                                   + "  crystal_bonus_for_subscription {4}  raid_ticket_bonus_for_subscription {5}  bonus_for_days {6}",
                                   cur_subscription_id, subscription_start_time, cur_hot_subscription_id, hot_subscription_start_time,
                                   crystal_bonus_for_subscription, raid_ticket_bonus_for_subscription, bonus_for_days);
        return str;
    }
}
