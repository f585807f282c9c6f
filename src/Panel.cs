/// <summary>
/// The panel that a PanelReady event reports as ready; None when the event carries no panel.
/// </summary>
public enum Panel
{
    None = 0,
}
