using UnityEngine;

/// <summary>
/// Shows the collected cards in full and dims the others, in every table of S05_TabManager (the
/// copies in the ALL table included), then lays the tables out again.
/// </summary>
public class S05_CardManager : MonoBehaviour {

	public void Re_Arrange()
	{
		foreach (GameObject table in GetComponent<S05_TabManager>().TableCard_list)
		{
			foreach (UIWidget card in table.GetComponentsInChildren<UIWidget>())
			{
				for (int i = 1; i < 41; i++)
				{
					if (card.name == "0" + i)
					{
						card.alpha = PlayerPrefs.GetInt("V1_Collection0" + i) == 1 ? 1f : 0.3f;
					}
				}
			}
			table.GetComponent<UITable>().Reposition();
		}
	}

	public void Re_arrangeEvent()
	{
		foreach (GameObject table in GetComponent<S05_TabManager>().TableCard_list)
		{
			foreach (UIWidget card in table.GetComponentsInChildren<UIWidget>())
			{
				for (int j = 2; j < 5; j++)
				{
					if (card.name == "E0" + j)
					{
						card.alpha = PlayerPrefs.GetInt("V1_CollectionE0" + j) == 1 ? 1f : 0.3f;
					}
				}
			}
			table.GetComponent<UITable>().Reposition();
		}
	}
}
