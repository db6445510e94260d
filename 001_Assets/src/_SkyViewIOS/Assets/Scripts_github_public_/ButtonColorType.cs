// Colour ids of ButtonScript.setBtnColor(int): 0 "B", 1 "G" (green), 2 "Gray", 3 "R" (red);
// the yellow buttons take the first, base sprite set.
public static class ButtonColorType
{
    public const int YELLOW = 0;
    public const int GREEN = 1;
}
