/*
 * Holds a serialized list of SitCard entries and has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniSituationManager : MonoBehaviour
{
	public List<SitCard> AllEvents;
}
