/*
 * Builds the on-screen leaderboard from a LeaderboardData result, instantiating one bar per score
 * and stacking the bars downward beneath a template row. If the owning panel has not finished
 * animating, SetScoreList stores the data and raises a flag. Update then repeats the call each
 * frame until the panel reports done. The static instance lets other code reach the active
 * manager.
 */
using UnityEngine;
using Ugs;

public class LeaderboardManager : MonoBehaviour 
{
	public static LeaderboardManager instance;

	public GameObject leaderboardBar, firstExample, firstExampleBar;
	public UILabel loadLabel;
    public MainMenuPanelAnimate leaderboardPanel;

	GameObject[] entries;
	LeaderboardData delayedData;
	bool checkForDisplay = false;

	void Awake()
	{
		instance = this;
	}

    void OnDestroy()
    {
        this.leaderboardBar = null;
        this.firstExample = null;
        this.firstExampleBar = null;
        this.loadLabel = null;
        instance = null;

        if (entries != null)
        {
            for( int i = 0; i < entries.Length; ++i)
            {
                Destroy(entries[i]);
                entries[i] = null;
            }
        }

    }

	void Update()
	{
		if(checkForDisplay)
		{
			SetScoreList(delayedData);
		}
	}

	public void SetLabelText(string setTo)
	{
		this.loadLabel.text = setTo;
	}

	public void SetScoreList(LeaderboardData setTo)
	{
		// With no panel assigned, or the panel still animating, the data is kept for Update to
		// retry. A later call made before then replaces it.
		if(leaderboardPanel == null || !leaderboardPanel.GetDone())
		{
			checkForDisplay = true;
			delayedData = setTo;
			return;
		}

		if(setTo == null || setTo.Scores.Count < 0)
        {
            return;
        }

		if(setTo.Scores.Count > 0)
		{
			this.loadLabel.gameObject.SetActive(false);
		}
        else if(setTo.Scores.Count == 0)
        {
            this.loadLabel.text = Localization.instance.Get("LeaderboardEmpty");
        }

		entries = new GameObject[setTo.Scores.Count];

		for(int i = 0; i < setTo.Scores.Count; ++i)
		{
			LeaderboardScore score = setTo.Scores[i];

			entries[i] = (GameObject)Instantiate(leaderboardBar, Vector3.zero, Quaternion.identity);

			entries[i].transform.parent = transform;
			// Each bar sits one template-bar height below the previous one. With the template at
			// y=0 and a bar height of 40, entry 0 lands at y=-40 and entry 2 at y=-120.
			entries[i].transform.localPosition = new Vector3(firstExample.transform.localPosition.x, firstExample.transform.localPosition.y - (firstExampleBar.transform.localScale.y) * (i + 1), 0.0f);
			entries[i].transform.localScale = firstExample.transform.localScale;

			UILabel[] labels = entries[i].GetComponentsInChildren<UILabel>();

			for(int j = 0; j < labels.Length; ++j)
			{
				if(labels[j].gameObject.name == "Name")
				{
					labels[j].text = score.ScoreHolderName;
				}
				else if(labels[j].gameObject.name == "Score")
				{
					labels[j].text = score.Score.ToString();
				}
			}
		}

		// Clearing the flag stops Update from rebuilding the list every frame.
		checkForDisplay = false;
		delayedData = null;
	}
}
