/// <summary>
/// Event card kinds; the data file names them. impactedjauge is the action (0 fundraising, 1
/// advertising) for DisableAction, the gauge 0..4 for the Jauges kinds, the planet number for
/// closedPla and the sector index for closedSector.
/// </summary>
public enum eventtypes
{
    doublepricecons,
    reductioncons,
    blakimpact,
    costmove,
    PayForjournal,
    closedPla,
    closedSector,
    DisableAction,
    DisableJauges,
    MaxJauges,
    MinJauges
}
