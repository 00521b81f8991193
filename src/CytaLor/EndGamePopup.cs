/*
 * Shows end-of-round results as one panel for each player, placed at one of four fixed positions
 * chosen by that player's seat. ShowEndGame reads seats from GameLogic's actor collection and
 * builds the panels at once. ShowEndGameEqual first plays a coin sequence as a coroutine: the coin
 * spins, bursts, marks the players with positive money as winners and flies to one of them. Only
 * then does ShowEffectEndGameEqual build the panels, using seats from StorageActorCollection, and
 * it clears that storage afterwards. CreatePosArray fills the position tables lazily and must run
 * before any panel is placed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CaKiemUtils = CytaLor.CytaLorUtils;
namespace CytaLor
{
    public class EndGamePopup:MonoBehaviour
    {
        public Button btnBack;
        public GameObject content;
        private Vector3[] posArray;

        private Vector3[] playerInfoArray;
        /// <summary>
        /// Four panel positions, indexed by the seat mapping used below. The array stays null until
        /// CreatePosArray runs.
        /// </summary>
        private Vector3[] topPlayerInfoPosArray;

        public void Show(List<string> name,List<long> point,List<long> money,List<int> playerId){
        }
        //ham show top end game dongw
        public void ShowEndGame(List<long> money,List<int> playerId){
            // This call must come before topPlayerInfoPosArray is indexed below.
            this.CreatePosArray();
        	base.gameObject.SetActive(true);
            // Panels from an earlier round are removed so that repeated calls do not stack them.
            CaKiemUtils.cleanAllChilds(this.content.gameObject);
            // money and playerId are parallel lists: money[i] belongs to playerId[i], so money
            // needs at least playerId.Count entries.
            for(int i = 0; i< playerId.Count; i++){
                Actor actor =  GameLogic.instance.actorCollection.GetActorById(playerId[i]);
                // Seats map to slots as 2→0, 3→1, 5→2 and 7→3. A player in any other seat gets no
                // panel.
                if(actor.actorView.infoActorView.sittingId == 2){
                        GameObject goTopPlayerInfo = CaKiemUtils.createGO(Singleton<PrefabsControl>.Instance.topEndGamePlayerInfo,this.content.gameObject,new Vector3(),topPlayerInfoPosArray[0]);
                        TopEndGameInfoView topEndGameInfo = goTopPlayerInfo.GetComponent<TopEndGameInfoView>();
                        topEndGameInfo.FillDataTopEndGame(money[i]);
                        topEndGameInfo.gameObject.SetActive(true);
                    }else if(actor.actorView.infoActorView.sittingId == 3){
                        GameObject goTopPlayerInfo = CaKiemUtils.createGO(Singleton<PrefabsControl>.Instance.topEndGamePlayerInfo,this.content.gameObject,new Vector3(),topPlayerInfoPosArray[1]);
                        TopEndGameInfoView topEndGameInfo = goTopPlayerInfo.GetComponent<TopEndGameInfoView>();
                        topEndGameInfo.FillDataTopEndGame(money[i]);
                        topEndGameInfo.gameObject.SetActive(true);
                    }else if(actor.actorView.infoActorView.sittingId == 5){
                        GameObject goTopPlayerInfo = CaKiemUtils.createGO(Singleton<PrefabsControl>.Instance.topEndGamePlayerInfo,this.content.gameObject,new Vector3(),topPlayerInfoPosArray[2]);
                        TopEndGameInfoView topEndGameInfo = goTopPlayerInfo.GetComponent<TopEndGameInfoView>();
                        topEndGameInfo.FillDataTopEndGame(money[i]);
                        topEndGameInfo.gameObject.SetActive(true);
                    }else if(actor.actorView.infoActorView.sittingId == 7){
                        GameObject goTopPlayerInfo = CaKiemUtils.createGO(Singleton<PrefabsControl>.Instance.topEndGamePlayerInfo,this.content.gameObject,new Vector3(),topPlayerInfoPosArray[3]);
                        TopEndGameInfoView topEndGameInfo = goTopPlayerInfo.GetComponent<TopEndGameInfoView>();
                        topEndGameInfo.FillDataTopEndGame(money[i]);
                        topEndGameInfo.gameObject.SetActive(true);
                    }
            }
        }


        public void ShowEndGameEqual(List<long> money,List<int> playerId){
            base.gameObject.SetActive(true);
            // The coin is taken from the object pool, placed under content at the origin and shown
            // at scale 2 while it spins.
            GameObject coin = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.coin,this.content.transform,new Vector3(0,0,0));
            coin.GetComponent<CoinScript>().SetSize(2f);

            coin.GetComponent<CoinScript>().PlayRotation();
            coin.GetComponent<CoinScript>().Show();
            // The sequence runs as a coroutine on this component, so deactivating the popup's
            // GameObject stops it partway.
            this.StartCoroutine(WaitShowCoin(money,playerId,coin));
        }

        IEnumerator WaitShowCoin(List<long> money,List<int> playerId,GameObject coin){
            // Timeline: 3 s of spinning, then the burst and a pause, then 1 s, then a 2 s flight,
            // then the panels, for about 6 s in total.
            yield return new WaitForSeconds(3);
            InGameUI.instance.effectManager.CreateBoomEffect(coin.transform.GetComponent<RectTransform>(),this.content.transform);
            coin.GetComponent<CoinScript>().PauseRotation();
            yield return new WaitForSeconds(1);
            
        	// Every player with positive money is marked as a winner. Players with zero or
        	// negative money are skipped.
        	for(int i = 0; i < playerId.Count; i++){
        		if(money[i] > 0){
        			InGameUI.instance.battleUI.FillInfoWinEqual(playerId[i]);

				}
        	}
        	coin.GetComponent<CoinScript>().ShowImg();
				Transform pos = new GameObject().transform;
        	// pos is overwritten on each match, so the coin flies to the last player in list order
        	// who has positive money. For example, ids [4, 9] with money [50, 30] send it to
        	// player 9. If nobody has positive money, pos stays the new GameObject's transform.
        	for(int j = 0; j < playerId.Count; j++){
        		if(money[j] > 0){
        			pos = StorageActorCollection._instance.FindPosActorById(playerId[j]);
        		}
        	}
			   // The position and scale tweens both last 2 s, so the coin shrinks to 0.5 as it
			   // arrives. The wait that follows matches this duration.
			   InGameUI.instance.effectManager.tweenManager.PlayTween(coin.transform,TweenType.position,coin.transform.position,pos.position,2.0f,true);
		    InGameUI.instance.effectManager.tweenManager.PlayTween(coin.transform,TweenType.localScale,coin.transform.localScale, new Vector3(0.5f,0.5f,0.5f),2.0f,true);
            yield return new WaitForSeconds(2);
            this.ShowEffectEndGameEqual(money,playerId);
        	
        }
        private void ShowEffectEndGameEqual(List<long> money,List<int> playerId){
            this.CreatePosArray();
           
            for(int j = 0; j < playerId.Count; j++){
                // The seat comes from StorageActorCollection, not from the live actor's view as in
                // ShowEndGame. The slot mapping is the same.
                int sittingId = StorageActorCollection._instance.GetSittingIdById(playerId[j]);
                if(sittingId == 2){
                        GameObject goTopPlayerInfo = CaKiemUtils.createGO(Singleton<PrefabsControl>.Instance.topEndGamePlayerInfo,this.content.gameObject,new Vector3(),topPlayerInfoPosArray[0]);
                        TopEndGameInfoView topEndGameInfo = goTopPlayerInfo.GetComponent<TopEndGameInfoView>();
                        topEndGameInfo.FillDataTopEndGame(money[j]);
                        topEndGameInfo.gameObject.SetActive(true);
                    }else if(sittingId == 3){
                        GameObject goTopPlayerInfo = CaKiemUtils.createGO(Singleton<PrefabsControl>.Instance.topEndGamePlayerInfo,this.content.gameObject,new Vector3(),topPlayerInfoPosArray[1]);
                        TopEndGameInfoView topEndGameInfo = goTopPlayerInfo.GetComponent<TopEndGameInfoView>();
                        topEndGameInfo.FillDataTopEndGame(money[j]);
                        topEndGameInfo.gameObject.SetActive(true);
                    }else if(sittingId == 5){
                        GameObject goTopPlayerInfo = CaKiemUtils.createGO(Singleton<PrefabsControl>.Instance.topEndGamePlayerInfo,this.content.gameObject,new Vector3(),topPlayerInfoPosArray[2]);
                        TopEndGameInfoView topEndGameInfo = goTopPlayerInfo.GetComponent<TopEndGameInfoView>();
                        topEndGameInfo.FillDataTopEndGame(money[j]);
                        topEndGameInfo.gameObject.SetActive(true);
                    }else if(sittingId == 7){
                        GameObject goTopPlayerInfo = CaKiemUtils.createGO(Singleton<PrefabsControl>.Instance.topEndGamePlayerInfo,this.content.gameObject,new Vector3(),topPlayerInfoPosArray[3]);
                        TopEndGameInfoView topEndGameInfo = goTopPlayerInfo.GetComponent<TopEndGameInfoView>();
                        topEndGameInfo.FillDataTopEndGame(money[j]);
                        topEndGameInfo.gameObject.SetActive(true);
                    }
            }
            // The stored actor list is emptied once the panels exist, so each equal-result ending
            // uses the stored data only once.
            StorageActorCollection._instance.ClearList();
        }


        public void Hide(){
            base.gameObject.SetActive(false);
        }
        /// <summary>
        /// This removes every child of content, which includes the result panels.
        /// </summary>
        public void ClearTopEndGameInfo(){
            CaKiemUtils.cleanAllChilds(this.content);
        }
        
        public void CreatePosArray(){
		    // All three arrays are built together, so the null check on posArray also covers
		    // topPlayerInfoPosArray. Later calls leave the arrays unchanged.
		    if(this.posArray == null){
				this.posArray = new Vector3[4];
				playerInfoArray = new Vector3[4];
				topPlayerInfoPosArray = new Vector3[4];
				this.posArray[0] = new Vector3(-7f,110,0);
				this.posArray[1] = new Vector3(-7f,20,0);
				this.posArray[2] = new Vector3(-7f,-80,0);
				this.posArray[3] = new Vector3(-7f,-165,0);
				playerInfoArray[0] = new Vector3(-580, -225, 0);
				playerInfoArray[1] = new Vector3(390, -225, 0);
				playerInfoArray[2] = new Vector3(390, 300, 0);
				playerInfoArray[3] = new Vector3(-580, 300, 0);

                // Index k matches the seat order 2, 3, 5, 7 used by the placement code.
                topPlayerInfoPosArray[0] = new Vector3(-440, -290, 0);
                topPlayerInfoPosArray[1] = new Vector3(440,-290,0);
                topPlayerInfoPosArray[2] = new Vector3(440,250,0);
                topPlayerInfoPosArray[3] = new Vector3(-440,250,0);
			}
		}
    }
}
