/*
 * Switches the in-game background texture and the decoration objects for either a normal or a
 * battle room. Each mode remembers the last room number it applied. A repeat call with that number
 * only fills the texture if it is empty. A new number swaps the texture, shows the decoration at
 * that index, hides every other decoration of both modes and clears the other mode's tracker.
 * Builds with Config.isBuildBoot set skip all of this.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class BackGroundInGameControl : MonoBehaviour
    {
        public RawImage backGround;
        public GameObject[] elementNormal;
        public GameObject[] elementBattle;

        /// <summary>
        /// Both trackers start at 10, so the first call with any number from 0 to 9 takes the full
        /// switch path.
        /// </summary>
        int roomNormalFirts = 10, roombattleFirts = 10;

        public void SetBackGround(int number = 0, bool isNormal = true)
        {
            if (Config.isBuildBoot)
            {
                return;
            }
            if (isNormal)
            {
                // On a repeat of the current room there is no decoration toggling, only a texture
                // restore if the texture was cleared.
                if (roomNormalFirts == number)
                {
                    if (backGround.texture == null)
                    {
                        backGround.texture = BackgroundContent.getInst().bg[number];
                        return;
                    }
                    return;
                }
                backGround.texture = BackgroundContent.getInst().bg[number];
                roomNormalFirts = number;
                // Shows only elementNormal[number]; a number beyond the array leaves all normal
                // decorations hidden. bg[number] must still exist.
                for (int i = 0; i < elementNormal.Length; i++)
                {
                    if (i == number)
                    {
                        elementNormal[i].SetActive(true);
                    }
                    else
                    {
                        elementNormal[i].SetActive(false);
                    }
                }
                for (int j = 0; j < elementBattle.Length; j++)
                {
                    elementBattle[j].SetActive(false);
                }
                // Battle decorations are now hidden, so the battle tracker is cleared and the next
                // battle call applies.
                roombattleFirts = -1;
            }
            else
            {
                if (roombattleFirts == number)
                {
                    if (backGround.texture == null)
                    {
                        backGround.texture = BackgroundContent.getInst().bg[number];
                        return;
                    }
                    return;
                }
                backGround.texture = BackgroundContent.getInst().bg[number];
                roombattleFirts = number;
                for (int i = 0; i < elementBattle.Length; i++)
                {
                    if (i == number)
                    {
                        elementBattle[i].SetActive(true);
                    }
                    else
                    {
                        elementBattle[i].SetActive(false);
                    }
                }
                for (int i = 0; i < elementNormal.Length; i++)
                {
                    elementNormal[i].SetActive(false);
                }
                // Mirrors the normal branch: the normal tracker is cleared so the next normal call
                // applies.
                roomNormalFirts = -1;
            }
        }
    }
}
