/// <summary>
/// Seven int fade modes numbered implicitly from zero, so In is the default.
/// </summary>
public enum FadeInOutStatus : int {
  				In, 
				Out, 
				InOut, 
				In_OutAfterCollision, 
				InAfterCollision, 
				OutAfterCollision, 
				InOutAfterCollision
}
