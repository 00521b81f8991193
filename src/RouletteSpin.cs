/*
 * Animates one roulette spin and its outcome. StartSpin stores the bet response and places the
 * result ball and the target on the wheel for the returned slot. It then runs the Spin coroutine,
 * which turns the wheel and the ball ring in opposite directions and moves the spinning ball to
 * the target. The coroutine then shows the result ball, the result sprite and any win amount.
 * Finally it asks RouletteManager to reset the game and hides itself. Slot 37 is shown as zero.
 */
using Assets.Scripts.Model.Roulette;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RouletteSpin : MonoBehaviour
{
    public RectTransform goSpin;
    public RectTransform goSpinBall;
    public RectTransform ballSpin;
    public RectTransform ballTarget;
    public RectTransform ballResult;
    public Image imgResult;
    public Text txtResult;

	public TextNumberHelper txtPrize;
    public GameObject goWin;
    public List<Sprite> lsSpriteResult = new List<Sprite>();

    private RouletteBetResponseModel _betResponse;

	void Start()
	{

	}

    public void StartSpin(RouletteBetResponseModel betResponse)
    {
        // The object is activated first, because Unity cannot start a coroutine on an inactive
        // GameObject.
        gameObject.SetActive(true);
        _betResponse = betResponse;
        // Positions are set before spinning because the ball's move tween reads ballTarget's
        // position when it starts.
        SetResultBall(betResponse.slotID);
        StartCoroutine(Spin());
    }
    private void ResetNewGame()
    {
        goWin.SetActive(false);
    }

    IEnumerator Spin()
    {
        ballResult.gameObject.SetActive(false);
        ballSpin.gameObject.SetActive(true);
        // Both tweens turn 1800 degrees, five full turns, over 12 seconds with OutQuad easing.
        // FastBeyond360 keeps the full turns instead of taking the shortest path.
        goSpin.DOLocalRotate(new Vector3(0, 0, 90 * 20), 12, RotateMode.FastBeyond360).SetEase(Ease.OutQuad);
        goSpinBall.DOLocalRotate(new Vector3(0, 0, -90 * 20), 12, RotateMode.FastBeyond360).SetEase(Ease.OutQuad);
        // The ball arrives after 7 seconds. The waits of 8.2, 3.8 and 4 seconds make the whole
        // sequence 16 seconds before the reset.
        ballSpin.DOLocalMove(ballTarget.localPosition, 7);
        yield return new WaitForSeconds(8.2f);
        ballSpin.gameObject.SetActive(false);
        ShowResult(_betResponse.slotID);
        ballResult.gameObject.SetActive(true);
        yield return new WaitForSeconds(3.8f);
        // The win panel and the counting prize appear only when the response carries a positive
        // prize.
        if(_betResponse.totalPrizeValue > 0)
        {
            goWin.SetActive(true);
            txtPrize.IncreaseFromZeroTo(_betResponse.totalPrizeValue);
        }
        yield return new WaitForSeconds(4);
        RouletteManager.Instance.ResetNewGame();
        goWin.SetActive(false);
        gameObject.SetActive(false);
        imgResult.gameObject.SetActive(false);
    }

    private void ShowResult(int idResult)
    {
        // Slot 37 uses sprite 0. The listed numbers, the same set RouletteStatisticManager colours
        // red, use sprite 1, and all others use sprite 2.
        if (idResult == 37)
        {
            txtResult.text = "0";
            imgResult.sprite = lsSpriteResult[0];
        }
        else
        {
            txtResult.text = idResult.ToString();
            switch (idResult)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 9:
                case 12:
                case 14:
                case 16:
                case 18:
                case 19:
                case 21:
                case 23:
                case 25:
                case 27:
                case 30:
                case 32:
                case 34:
                case 36: imgResult.sprite = lsSpriteResult[1];
                    break;
                default: imgResult.sprite = lsSpriteResult[2];
                    break;
            }
        }
        imgResult.gameObject.SetActive(true);
    }

    public void SwitchToPosition(int gateID)
    {
        
	}

    public void SetResultBall(int gateID)
    {
        // Maps the slot id to a pocket index 0 to 36 around the wheel image; an id with no case
        // keeps index 0.
        int index = 0;
        switch (gateID)
        {
            case 37: index = 8; break;

            case 1: index = 22;  break;
            case 2: index = 2;  break;
            case 3: index = 10;  break;
            case 4: index = 4;  break;
            case 5: index = 26;  break;
            case 6: index = 35; break;

            case 7: index = 14;  break;
            case 8: index = 29;  break;
            case 9: index = 18;  break;
            case 10: index = 27; break;
            case 11: index = 31; break;
            case 12: index = 12; break;

            case 13: index = 33; break;
            case 14: index = 20; break;
            case 15: index = 6;  break;
            case 16: index = 24; break;
            case 17: index = 0;  break;
            case 18: index = 16; break;

            case 19: index = 5;  break;
            case 20: index = 21; break;
            case 21: index = 3;  break;
            case 22: index = 17; break;
            case 23: index = 28; break;
            case 24: index = 25; break;

            case 25: index = 1;  break;
            case 26: index = 9;  break;
            case 27: index = 34; break;
            case 28: index = 13; break;
            case 29: index = 15; break;
            case 30: index = 30; break;

            case 31: index = 19; break;
            case 32: index = 7;  break;
            case 33: index = 23; break;
            case 34: index = 36; break;
            case 35: index = 11; break;
            case 36: index = 32; break;
            
        }
        // Each pocket spans 360 / 37 ≈ 9.73 degrees, and the ball sits at (index + 1) pockets plus
        // 2.4 degrees. Slot 17 maps to index 0, giving 9.73 + 2.4 ≈ 12.13 degrees.
        var angle = 360.0f / 37;
        var slot = angle * (index + 1) + 2.4f;
		// The result ball lies on a circle of radius 134 local units at that angle.
		float x = 134 * Mathf.Cos(Mathf.Deg2Rad * (slot));
        float y = 134 * Mathf.Sin(Mathf.Deg2Rad * (slot));
        Debug.Log(slot);
        Debug.Log(slot * Mathf.Deg2Rad);
        ballResult.localPosition = new Vector3(x, y, 0);
        Debug.Log(ballResult.eulerAngles.z);
        // The result ball is turned to the slot angle minus 90 degrees.
        ballResult.eulerAngles = new Vector3(0, 0, slot - (360.0f / 4));
        // ballTarget copies the result ball's world position, so the spinning ball ends where the
        // result ball will appear.
        ballTarget.position = ballResult.position;

        // The spinning ball starts on an outer circle of radius 194 at the same angle and then
        // moves inward to the target.
        ballSpin.transform.localPosition = new Vector3(194 * Mathf.Cos(Mathf.Deg2Rad * slot), 194 * Mathf.Sin(Mathf.Deg2Rad * slot));
    }

	
	void Update()
	{
	}
}
