// The icon of an award that flies out of an opened battle chest.
public class AwardIconUI : AwardBaseUI {
}
