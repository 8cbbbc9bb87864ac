/*
 * Sets up one map icon once, at start. A lock sprite shows while StageClear[stageNumber] is zero,
 * and for non-bonus stages a star row shows how many difficulties are cleared. Neither is
 * refreshed afterwards.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MapLevelManager : MonoBehaviour
{
    public bool bonusStage;
    public GameObject lockSprite;
    public GameObject starObject;
    public int stageNumber;

    void Start()
    {
        if(DataManagers.Instance.gameData.StageClear[stageNumber] == 0)
        {
            lockSprite.SetActive(true);
        }
        else{
            lockSprite.SetActive(false);
        }  

        if(bonusStage)
        {
            starObject.SetActive(false);
        }
        else
        {
            starObject.SetActive(true);
            StartCoroutine(CheckLevelClearStatus());
        }
    }
    
    /// <summary>
    /// Needs at least three UISprite children under starObject. Only four flag patterns light
    /// stars: none clear gives 0, easy gives 1, easy plus normal gives 2, and all three give 3.
    /// Patterns such as normal without easy match no branch, so the stars keep their scene state.
    /// </summary>
    IEnumerator CheckLevelClearStatus()
    {
        UISprite[] stars = starObject.GetComponentsInChildren<UISprite>();
            
           if(!DataManagers.Instance.gameData.easy[stageNumber] && !DataManagers.Instance.gameData.normal[stageNumber] && !DataManagers.Instance.gameData.hard[stageNumber])
            {
              stars[0].gameObject.SetActive(false);
              stars[1].gameObject.SetActive(false);
              stars[2].gameObject.SetActive(false);   

            }
            if(DataManagers.Instance.gameData.easy[stageNumber] && !DataManagers.Instance.gameData.normal[stageNumber] && !DataManagers.Instance.gameData.hard[stageNumber])
            {   
                stars[0].gameObject.SetActive(true);
                stars[1].gameObject.SetActive(false);
                stars[2].gameObject.SetActive(false);
            }
            if(DataManagers.Instance.gameData.easy[stageNumber] && DataManagers.Instance.gameData.normal[stageNumber] && !DataManagers.Instance.gameData.hard[stageNumber])
            {
                stars[0].gameObject.SetActive(true);
                stars[1].gameObject.SetActive(true);
                stars[2].gameObject.SetActive(false);
            }
            if(DataManagers.Instance.gameData.easy[stageNumber] && DataManagers.Instance.gameData.normal[stageNumber] && DataManagers.Instance.gameData.hard[stageNumber])
            {
                stars[0].gameObject.SetActive(true);
                stars[1].gameObject.SetActive(true);
                stars[2].gameObject.SetActive(true);
            }

            // All the work happens before this first yield, so it runs at once inside the
            // StartCoroutine call.
            yield return null;
    }
}
