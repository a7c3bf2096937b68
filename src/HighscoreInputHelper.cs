/*
 * Handles clicks on the highscore screen and pushes the resulting sort and filter choices into the
 * MySQLManager singleton. The three sort handlers share one pattern. Clicking a hidden arrow label
 * shows it and hides the other two, while clicking the shown label flips its arrow. The arrow then
 * decides ASC or DESC, and the table is re-queried for that column if scores are loaded. Chapter
 * and marble handlers only change display flags and set m_bUpdateScoreIndices, leaving the refresh
 * to the manager.
 */
using UnityEngine;

public class HighscoreInputHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    #region Highscore mouse cbks
    void HS_TimeSortOnClick()
    {
        // ASC is the default. It is also used when the label's alpha is neither 0 nor 1, in which
        // case no label changes either.
        string sSortType = "ASC";
            
        // is label shown?
        if(GameObject.Find("TimeSortLabel").GetComponent<UILabel>().alpha == 0)
        {
            // Showing a hidden label keeps its current arrow and sorts by it rather than toggling,
            // so the first click restores the last direction used for this column.
            GameObject.Find("TimeSortLabel").GetComponent<UILabel>().alpha = 1.0f;
            GameObject.Find("DistanceSortLabel").GetComponent<UILabel>().alpha = 0.0f;
            GameObject.Find("SpeedSortLabel").GetComponent<UILabel>().alpha = 0.0f;

            // determine if asc or desc
            if(GameObject.Find("TimeSortLabel").GetComponent<UILabel>().text == "v")// down arrow
            {
                sSortType = "DESC";
            }
        }
        // label is shown already, toggle
        else if(GameObject.Find("TimeSortLabel").GetComponent<UILabel>().alpha == 1.0f)
        {
            // determine if asc or desc
            if (GameObject.Find("TimeSortLabel").GetComponent<UILabel>().text == "v")// down arrow
            {
                // After the toggle the arrow matches the query: ^ sorts ASC and v sorts DESC. Any
                // text other than v is treated as ^ and becomes v.
                GameObject.Find("TimeSortLabel").GetComponent<UILabel>().text = "^";
            }
            else
            {
                GameObject.Find("TimeSortLabel").GetComponent<UILabel>().text = "v";
                sSortType = "DESC";
            }
        }
        
        // No re-query happens when no scores are loaded, but the label has already changed, so it
        // can show a direction no query has used yet.
        if (MySQLManager.Instance.m_CurrentScoreData.Count > 0)
        {
            MySQLManager.Instance.RunUpdateScoreTable("time", sSortType, string.Empty, 0);
        }
    }
    
    void HS_DistanceSortOnClick()
    {
            // Same show-or-toggle logic as the time sort, applied to DistanceSortLabel and the
            // total_rolled column.
            string sSortType = "ASC";
			
        // is label shown?
        if(GameObject.Find("DistanceSortLabel").GetComponent<UILabel>().alpha == 0)
        {
            GameObject.Find("DistanceSortLabel").GetComponent<UILabel>().alpha = 1.0f;
            GameObject.Find("TimeSortLabel").GetComponent<UILabel>().alpha = 0.0f;
            GameObject.Find("SpeedSortLabel").GetComponent<UILabel>().alpha = 0.0f;
            
            // determine if asc or desc
            if(GameObject.Find("DistanceSortLabel").GetComponent<UILabel>().text == "v")// down arrow
            {
                sSortType = "DESC";
            }
        }
        // label is shown already, toggle
        else if(GameObject.Find("DistanceSortLabel").GetComponent<UILabel>().alpha == 1.0f)
        {
            // determine if asc or desc
            if (GameObject.Find("DistanceSortLabel").GetComponent<UILabel>().text == "v")// down arrow
            {
                GameObject.Find("DistanceSortLabel").GetComponent<UILabel>().text = "^";
            }
            else
            {
                GameObject.Find("DistanceSortLabel").GetComponent<UILabel>().text = "v";
                sSortType = "DESC";
            }
        }
        if (MySQLManager.Instance.m_CurrentScoreData.Count > 0)
        {
            MySQLManager.Instance.RunUpdateScoreTable("total_rolled", sSortType, string.Empty, 0);
        }
    }
    
    void HS_SpeedSortOnClick()
    {
        // Same pattern again for SpeedSortLabel and the avg_speed column.
        string sSortType = "ASC";
            
        // is label shown?
        if(GameObject.Find("SpeedSortLabel").GetComponent<UILabel>().alpha == 0)
        {
            GameObject.Find("SpeedSortLabel").GetComponent<UILabel>().alpha = 1.0f;
            GameObject.Find("TimeSortLabel").GetComponent<UILabel>().alpha = 0.0f;
            GameObject.Find("DistanceSortLabel").GetComponent<UILabel>().alpha = 0.0f;
            
            // determine if asc or desc
             if(GameObject.Find("SpeedSortLabel").GetComponent<UILabel>().text == "v")// down arrow
            {
                sSortType = "DESC";
            }
        }
        // label is shown already, toggle
        else if(GameObject.Find("SpeedSortLabel").GetComponent<UILabel>().alpha == 1.0f)
        {
            // determine if asc or desc
            if (GameObject.Find("SpeedSortLabel").GetComponent<UILabel>().text == "v")// down arrow
            {
                GameObject.Find("SpeedSortLabel").GetComponent<UILabel>().text = "^";
            }
            else
            {
                GameObject.Find("SpeedSortLabel").GetComponent<UILabel>().text = "v";
                sSortType = "DESC";
            }
        }
        if (MySQLManager.Instance.m_CurrentScoreData.Count > 0)
        {
            MySQLManager.Instance.RunUpdateScoreTable("avg_speed", sSortType, string.Empty, 0);
        }
    }
    
    void HS_Chapter1Click()
    {
        // Clicking the chapter already shown does nothing. Otherwise only this chapter's flag is
        // set and the other two are cleared, so the three stay mutually exclusive.
        if (!MySQLManager.Instance.HS_Chapter1Display)
        {
            MySQLManager.Instance.HS_Chapter1Display = true;
            MySQLManager.Instance.HS_Chapter2Display = false;
			MySQLManager.Instance.HS_Chapter3Display = false;
            MySQLManager.Instance.m_bUpdateScoreIndices = true;
        }
    }
    
    void HS_Chapter2Click()
    {
        if (!MySQLManager.Instance.HS_Chapter2Display)
        {
            MySQLManager.Instance.HS_Chapter2Display = true;
            MySQLManager.Instance.HS_Chapter1Display = false;
			MySQLManager.Instance.HS_Chapter3Display = false;
            MySQLManager.Instance.m_bUpdateScoreIndices = true;
        }
    }
	
	void HS_Chapter3Click()
	{
		if (!MySQLManager.Instance.HS_Chapter3Display)
		{
			MySQLManager.Instance.HS_Chapter3Display = true;
			MySQLManager.Instance.HS_Chapter1Display = false;
			MySQLManager.Instance.HS_Chapter2Display = false;
			MySQLManager.Instance.m_bUpdateScoreIndices = true;
		}
	}
    
    void HS_MarbleRubberClick()
    {
        // A marble's flag may be toggled only while another marble is shown, so the last visible
        // marble cannot be switched off. If all three are off, none of these clicks can change
        // anything.
        if (MySQLManager.Instance.HS_PaperLevelDisplay || MySQLManager.Instance.HS_MetalLevelDisplay)
        {
            // toggle
            MySQLManager.Instance.HS_RubberLevelDisplay = !MySQLManager.Instance.HS_RubberLevelDisplay;
            MySQLManager.Instance.m_bUpdateScoreIndices = true;
        }
    }
    
    void HS_MarblePaperClick()
    {
        // Same rule: paper toggles only while rubber or metal is shown.
        if (MySQLManager.Instance.HS_RubberLevelDisplay || MySQLManager.Instance.HS_MetalLevelDisplay)
        {
            // toggle
            MySQLManager.Instance.HS_PaperLevelDisplay = !MySQLManager.Instance.HS_PaperLevelDisplay;
            MySQLManager.Instance.m_bUpdateScoreIndices = true;
        }
    }
    
    void HS_MarbleMetalClick()
    {
        // Same rule: metal toggles only while rubber or paper is shown.
        if (MySQLManager.Instance.HS_RubberLevelDisplay || MySQLManager.Instance.HS_PaperLevelDisplay)
        {
            // toggle
            MySQLManager.Instance.HS_MetalLevelDisplay = !MySQLManager.Instance.HS_MetalLevelDisplay;
            MySQLManager.Instance.m_bUpdateScoreIndices = true;
        }
    }
    #endregion
}
