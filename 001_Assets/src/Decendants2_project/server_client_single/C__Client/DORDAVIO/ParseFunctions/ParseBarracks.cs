/// <summary>
/// Reads the 32-bit value sent when a unit is bought and returns it unchanged.
/// </summary>
public class ParseBarracks
{
  public static int parseUnitBought(MyBinaryReader bytes)
  {
    return bytes.ReadInt32();
  }
}
