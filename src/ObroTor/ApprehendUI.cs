/*
 * Shows the seat frame behind a player's panel, choosing the main-player or other-player image in
 * SetUIPlayer, and for the main player runs a pulse coroutine that has no exit condition.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
  public class ApprehendUI : MonoBehaviour
  {
    private Image imageIsMainPlayer;
    private Image imageIsOtherPlayer;

    private const float TIME_SCALE = 0.5f;
    private float progressEffectPlayer;
    private bool isScaleEffectPlayer;

    private void CreateReference()
    {
      imageIsMainPlayer = MiniDragonUtils.FindChildByName<Image>(gameObject, "ImgBoardPlayer");
      imageIsOtherPlayer = MiniDragonUtils.FindChildByName<Image>(gameObject, "ImgBoardOtherPlayer");
    }
    private void Awake()
    {
      CreateReference();
    }

    public void SetUIPlayer(bool isMainPlayer)
    {
      imageIsMainPlayer.gameObject.SetActive(isMainPlayer);
      imageIsOtherPlayer.gameObject.SetActive(!isMainPlayer);

      if (isMainPlayer)
      {
        // Each call with true starts another pulse coroutine.
        StartCoroutine(EffectMainPlayer());
      }
    }

    private IEnumerator EffectMainPlayer()
    {
      while (true)
      {
        // On each resume, progress grows by the frame delta over 0.5; at 1 it resets and the
        // growth direction flips.
        progressEffectPlayer += Time.deltaTime / TIME_SCALE;
        if (progressEffectPlayer >= 1)
        {
          progressEffectPlayer = 0;
          isScaleEffectPlayer = !isScaleEffectPlayer;
        }

        if (isScaleEffectPlayer)
        {
          // The scale moves between 1 and 1.2 on every axis.
          imageIsMainPlayer.transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(1.2f, 1.2f, 1.2f), progressEffectPlayer);
        }
        else
        {
          imageIsMainPlayer.transform.localScale = Vector3.Lerp(new Vector3(1.2f, 1.2f, 1.2f), Vector3.one, progressEffectPlayer);
        }

        // The coroutine resumes roughly every 0.05 s instead of every frame.
        yield return new WaitForSeconds(0.05f);
      }
    }
  }
}
