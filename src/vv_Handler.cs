/// <summary>
/// Parameterless callback used for button, effect and data-change handlers.
/// </summary>
public delegate void vv_Handler();
