/// <summary>
/// Parameterless void callback type declared at the global namespace level.
/// </summary>
public delegate void MaterialComposeDelegateEvent();
