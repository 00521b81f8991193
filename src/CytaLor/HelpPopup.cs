/*
 * Shows a paged help view that can be moved by swiping or by arrow buttons. checkPoint is the
 * current page and indexes positionScroll, the scroll's x position for each page. While isPlay is
 * true, Update eases the scroll toward that page's position. A mouse press stops the easing so the
 * player can drag, and on release SetChekPoint picks the page by drag distance, unless the release
 * ended an arrow click. The page dots and the disabled arrow images then update. OnShow fills the
 * fish and gun multiplier labels from game data.
 */
using CytaLor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
public class HelpPopup : BasePopup
	{
	public Text[] fishVauleTetx;
    public Text[] gunValueText;

    bool isPlay;
	float distanceTwoPoint;
	float ratio = 0;
	bool isClick;
	public int checkPoint;
	public RectTransform scroll;
	public List<float> positionScroll;
	public List<GameObject> listPointImg;
	public GameObject btnLeftOff,btnRightOff;
	public float speed ;
    public GameObject tabMiniGame;
	public GameObject tabComing;

	void Start () {
		checkPoint = 0;
		isPlay = true;
		// Page spacing is taken from the first two positions, so positionScroll needs at least two
		// entries and even spacing.
		distanceTwoPoint = positionScroll[0] - positionScroll[1];
        SetBtnImg();

		// The mini-game tab is shown when treasure is unlocked in game data; otherwise the
		// coming-soon tab is shown.
		if(FishHunterApiConfig.Instance.gameData.LockFunction.IsOpenTreasure)
		{
			tabMiniGame.SetActive(true);
			tabComing.SetActive(false);
		}else{
			tabMiniGame.SetActive(false);
			tabComing.SetActive(true);
		}
	}
	
	void Update () {
		if(isPlay)
		{
			SetPositionScrollByPoint();
		}
		if(Input.GetMouseButtonDown(0))
		{
			isPlay = false;
		}
		if(Input.GetMouseButtonUp(0))
		{
			// An arrow click sets isClick, so the release of that click only consumes the flag and
			// is not read as a swipe.
			if(!isClick){
				SetChekPoint();	
				isPlay = true;
			}else{
				isClick = false;
			}
			SetListCheckPoint();
            SetBtnImg();
        }
	}
	public void ClickNextPage()
	{
		if(checkPoint < positionScroll.Count -1){	
			checkPoint++;
			isClick = true;
			isPlay = true;
		}
	}
	public void ClickBackPage()
	{
		if(checkPoint > 0 ){
			checkPoint--;
			isClick = true;
			isPlay = true;
		}
	}
	//set vi tri cua scroll theo point
	void SetPositionScrollByPoint()
	{
		// Each frame moves a fraction of the remaining distance equal to speed·deltaTime. For
		// example, speed 5 at 60 fps covers about 8% of the gap per frame.
		scroll.localPosition = Vector3.Lerp(scroll.localPosition,new Vector3(positionScroll[checkPoint],0,0),speed * Time.deltaTime);
	}
	void SetChekPoint()
	{
		// Example with positions [0, -800], where distanceTwoPoint is 800. On page 1, dragging to
		// -600 gives dix 200 ≥ 160, which moves back to page 0. On page 0, dragging to -200 gives
		// -200/800 = -0.25 < -0.2, which moves forward to page 1.
		float dix = scroll.localPosition.x - positionScroll[checkPoint];
		if(dix>= distanceTwoPoint * 0.2f)
		{
			
			if(checkPoint > 0){
				checkPoint--;
			}
		}else if(dix / distanceTwoPoint < -0.2f)
		{
			if(checkPoint < positionScroll.Count -1){
				checkPoint++;
			}
		}else{
			checkPoint = checkPoint;
		}
	}
	public void SetListCheckPoint()
	{
		for(var i = 0 ; i< listPointImg.Count ; i ++)
		{
			if(i == checkPoint)
			{
				listPointImg[i].SetActive(true);
			}else{
				listPointImg[i].SetActive(false);
			}
		}
	}

	public override void OnShow ()
	{
		base.OnShow ();
		for(var i =0 ; i< fishVauleTetx.Length ;i++){
			// fishMultiMoney needs at least as many entries as there are fish labels; each value
			// is shown with an "X" prefix.
			fishVauleTetx[i].text = "X"+ FishHunterApiConfig.Instance.gameData.fishMultiMoney[i].ToString();
		}
	   SetInfoBullet();
	}
    public void SetInfoBullet() {
        // There are eight fixed gun labels, so gunValueText must hold at least eight entries.
        gunValueText[0].text = "X" + FishHunterApiConfig.Instance.gameData.gun_id_1_money.ToString();
        gunValueText[1].text = "X" + FishHunterApiConfig.Instance.gameData.gun_id_2_money.ToString();
        gunValueText[2].text = "X" + FishHunterApiConfig.Instance.gameData.gun_id_3_money.ToString();
        gunValueText[3].text = "X" + FishHunterApiConfig.Instance.gameData.gun_id_4_money.ToString();
        gunValueText[4].text = "X" + FishHunterApiConfig.Instance.gameData.gun_id_5_money.ToString();
        gunValueText[5].text = "X" + FishHunterApiConfig.Instance.gameData.gun_id_6_money.ToString();
        gunValueText[6].text = "X" + FishHunterApiConfig.Instance.gameData.gun_id_7_money.ToString();
        gunValueText[7].text = "X" + FishHunterApiConfig.Instance.gameData.gun_id_8_money.ToString();
    }

    public void SetBtnImg() {
        // The disabled left image shows on the first page and the disabled right image on the
        // last.
        if (checkPoint == 0) {
            btnLeftOff.SetActive(true);
        } else {
            btnLeftOff.SetActive(false);
        }
    if (checkPoint == positionScroll.Count - 1) {
            btnRightOff.SetActive(true);
        } else {
            btnRightOff.SetActive(false);
        }
       
    }

	public void Hide(){
		
		ScreenManager.getInst().HideHelpPopup();
	}


}
}
