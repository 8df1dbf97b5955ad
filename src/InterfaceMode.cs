/// <summary>
/// Game is the zero value, so a new HUD starts in it; Win and Lose end play.
/// </summary>
public enum InterfaceMode { Game, Win, Lose }
