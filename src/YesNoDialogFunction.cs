/// <summary>
/// Handler signature that takes the player's answer: true for yes, false for no.
/// </summary>
public delegate void YesNoDialogFunction(bool yes);
