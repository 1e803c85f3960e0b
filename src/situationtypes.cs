/// <summary>
/// Situation card kinds; the data file names them. SituationCardManager.Resolve applies each one
/// with the card's value.
/// </summary>
public enum situationtypes
{
    money,
    infamie,
    dayblock,
    dayconfblock,
    daypubblock,
    dayleveeblock,
    nextravelshort,
    doublenextlevee,
    nextcomfree,
    comreduc,
    reducinfamie,
    daydefended,
    hyperdrive,
    cancelnextconf,
    crewreb,
    analyst,
    geopol,
    diplomate
}
