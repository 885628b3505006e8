/*
 * Activates the first score stars and deactivates the rest; for example, score 2 with five stars
 * lights two.
 */
using UnityEngine;

public class StageScore : MonoBehaviour
{
	public GameObject[] stars;

	public void RefreshUI(int score)
	{
		for (int i=0; i<score; i++)
		{
			stars[i].SetActive(true);
		}
		for (int i = score; i < stars.Length; i++)
		{
			stars[i].SetActive(false);
		}
	}
}
