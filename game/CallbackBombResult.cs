/// <summary>
/// A method that takes a single bool result and returns nothing.
/// </summary>
public delegate void CallbackBombResult(bool result);
