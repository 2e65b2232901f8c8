using UnityEngine;

/// <summary>
/// The diary's pages, shown one at a time. The first instance serves every later copy's buttons.
/// </summary>
public class NewDiary : MonoBehaviour
{
	public static NewDiary diary;
	public GameObject[] pages;
	private int currentPage;

	void Awake()
	{
		if (diary == null)
		{
			diary = this;
		}
	}

	void Start()
	{
		ShowPage();
	}

	public void NextPage()
	{
		if (currentPage < pages.Length - 1)
		{
			currentPage++;
			ShowPage();
		}
	}

	public void PreviousPage()
	{
		if (currentPage > 0)
		{
			currentPage--;
			ShowPage();
		}
	}

	void ShowPage()
	{
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(i == currentPage);
		}
	}
}
