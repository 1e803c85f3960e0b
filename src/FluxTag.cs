/// <summary>
/// News tag: 6 * kind + the leader's number. Kinds are 0 own news, 1 trick suffered, 2 caught in a
/// trick, 3 event card. The save file stores the member name.
/// </summary>
public enum FluxTag
{
    actu0, actu1, actu2, actu3, actu4, actu5,
    subi0, subi1, subi2, subi3, subi4, subi5,
    pris0, pris1, pris2, pris3, pris4, pris5,
    event0, event1, event2, event3, event4, event5
}
