/// <summary>
/// Byte quality levels LOW to ULTRA, numbered 0 to 3 in rising order.
/// </summary>
public enum GraphicsQualityMode : byte {
    LOW,
    MEDIUM,
    HIGH,
    ULTRA
}
