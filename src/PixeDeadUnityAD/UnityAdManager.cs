/*
 * Initializes Unity Ads with AD_ID in test mode and, once an ad has finished playing, adds gold to
 * the saved game data and raises adFinished. The reward amount is static, so PlayUnityAD credits
 * whatever rewardGold the last started manager copied into gold, or zero if none has started.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace PixeDeadUnityAD
{
    public class UnityAdManager : MonoBehaviour
    {
        public string AD_ID;
        public string AD_ID_IOS;
        public int rewardGold;
        public static bool adFinished;

        void Start()
        {
            
            gold = rewardGold;
            
            Advertisement.Initialize(AD_ID,true);
        }
       
        #region AD
        public static bool CheckAdIsReady()
        {

            return Advertisement.IsReady();
        }
        public static int gold = 0;


        public static void PlayUnityAD()
        {
            if (Advertisement.IsReady())
            {
                var showOption = new ShowOptions();
                showOption.resultCallback = result =>
                {
                    // Only a completed view pays. Skipped or failed results leave the gold and
                    // adFinished unchanged, and adFinished is never cleared in this class.
                    if (result.ToString() == "Finished")
                    {
                        //gold 추가
                        Singleton<DataManagers>.Instance.LoadData();
                        Singleton<DataManagers>.Instance.gameData.GOLD += gold;
                        Singleton<DataManagers>.Instance.SaveData();
                        adFinished = true;
                    }
                   
                  
                };
                Advertisement.Show(null, showOption);
            }
        }
        #endregion
    }
}
