/// <summary>
/// Card panel showing a situation card. Being a CardPanel, the human's travel waits until it is
/// closed.
/// </summary>
public class CardPanelSit : CardPanel
{
}
