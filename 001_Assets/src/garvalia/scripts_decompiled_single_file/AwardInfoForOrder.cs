/// <summary>
/// Holds one award's done and got levels. These are copied from the viewer's awards_info when the
/// object is built or when updateAwardInfo is called, and the two setters overwrite them directly.
/// </summary>
public class AwardInfoForOrder
{
	public AwardId award_id;

	public byte award_level_done;

	public byte award_level_got;

	/// <summary>
	/// Example: done 3 and got 2 gives true, while equal levels give false.
	/// </summary>
	public bool isAwardDone => award_level_done > award_level_got;

	public bool isAwardFinished => award_level_got >= 16;

	public AwardInfoForOrder(AwardId award_id)
	{
		this.award_id = award_id;
		updateAwardInfo();
	}

	public void updateAwardInfo()
	{
		AwardsInfo awards_info = GlobalCache.p_viewer.awards_info;
		award_level_done = awards_info.awardLevelDone(award_id);
		award_level_got = awards_info.awardLevelGot(award_id);
	}

	public void updateAwardInfoLevelDone(byte award_level_done)
	{
		this.award_level_done = award_level_done;
	}

	public void updateAwardInfoLevelGot(byte award_level_got)
	{
		this.award_level_got = award_level_got;
	}

	public byte smallestDoneLevelButNotGot()
	{
		// The byte cast wraps, so a got level of 255 yields 0.
		return (byte)(award_level_got + 1);
	}
}
