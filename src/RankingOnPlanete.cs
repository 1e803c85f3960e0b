/*
 * Fills a planet's ranking row. Each player in Score[pla] gets a logo slot, in enumeration order,
 * and the value num minus their score. That value is compared against the limit that ValuesPla
 * gives for the planet's level.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RankingOnPlanete : MonoBehaviour
{
	public List<Image> votes;

	public List<TextMeshProUGUI> percentages;

	public TextMeshProUGUI valeurlimite;

	public Transform img;

	public void PutPer(Planete pla)
	{
		int num = GameStateController.Instance.CompLeaderStats(pla.Personnalview, new LeaderStats(pla.race.LeaderStatsinit));
		valeurlimite.text = GameStateController.Instance.ValuesPla[pla.race.lvl].ToString();
		// img starts first and moves to just after each entry that meets the limit, so it ends
		// after the last such entry. With limit 10, num 30 and scores 5 and 25, the values are 25
		// and 5, and img lands at index 1.
		img.SetAsFirstSibling();
		int num2 = 0;
		// votes and percentages need at least as many entries as Score[pla] has players.
		foreach (KeyValuePair<Player, int> item in GameStateController.Instance.Score[pla])
		{
			if (item.Key == GameStateController.Instance.perso)
			{
				// The leader animation runs once, only when the local player is in slot 0 and
				// meets the limit. Clearing putpart stops it from repeating.
				if (num2 == 0 && num - item.Value >= GameStateController.Instance.ValuesPla[pla.race.lvl] && GameStateController.Instance.putpart)
				{
					GameStateController.Instance.putpart = false;
					votes[num2].transform.parent.parent.GetComponent<InfoLeader>().AnimMe();
				}
				votes[num2].sprite = item.Key.ld.logoactif;
			}
			else
			{
				votes[num2].sprite = item.Key.ld.logopassif;
			}
			percentages[num2].text = (num - item.Value).ToString();
			// Only slot 0 can turn blue; every other slot is red whatever its value.
			if (num2 == 0 && num - item.Value >= GameStateController.Instance.ValuesPla[pla.race.lvl])
			{
				percentages[num2].transform.parent.GetComponent<Image>().color = Color.blue;
			}
			else if (num2 == 0)
			{
				percentages[num2].transform.parent.GetComponent<Image>().color = Color.red;
			}
			else
			{
				percentages[num2].transform.parent.GetComponent<Image>().color = Color.red;
			}
			if (num - item.Value >= GameStateController.Instance.ValuesPla[pla.race.lvl])
			{
				img.SetSiblingIndex(num2 + 1);
			}
			num2++;
		}
	}
}
