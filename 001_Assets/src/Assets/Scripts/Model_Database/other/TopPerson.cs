/// <summary>
/// A leaderboard entry that reads the base person data, then a name, an offline-arena place, rate
/// info and money info, in that fixed order from one binary stream.
/// </summary>
public class TopPerson : PersonBase
{
	public string name = string.Empty;
	public PlaceInTop arena_offline_place_in_top = new PlaceInTop();
	public Rate rate_info = new Rate();
	public MoneyInfo money_info = new MoneyInfo();
	

	public TopPerson( BigUid uid ) : base( uid ) { }
	

	public
	override void fromBytes( MyBinaryReader bytes )
	{
		base.fromBytes(bytes);
		this.name										= bytes.ReadString();
		this.arena_offline_place_in_top.fromBytes(bytes);
		this.rate_info.fromBytes(bytes);
		this.money_info.fromBytes(bytes);
	}
	
} // end class TopPerson : PersonBase
