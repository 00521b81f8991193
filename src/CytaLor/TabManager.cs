/*
 * Keeps one tab of a set selected. Start styles currentTab as selected and subscribes ClickTab to
 * each tab's click event. Each accepted click then restyles the old tab as unselected and the new
 * one as selected.
 */
namespace CytaLor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TabManager : MonoBehaviour
    {
        public Color selectColor;
        public Color nonColor;
        public Sprite selectImage;
        public Sprite nonImage;

        public TabElement[] tabs;
        public TabElement currentTab;

        void Start()
        {
            SelectTab(currentTab);
            for (int i = 0; i < tabs.Length; i++)
            {
                tabs[i].OnClickEvent += ClickTab;
            }
        }

        public void ClickTab(TabElement tabElement)
        {
            // A tab without content shows a coming-soon popup and is not selected; a locked tab
            // shows a feature-lock popup instead.
            if (tabElement.content == null)
            {
                ScreenManager.getInst().ShowCommandPopup("COMMING_SOON", COMMAND_SERVER.COMMING_SOON);
                return;
            }
            if (tabElement.isLock)
            {
                ScreenManager.getInst().ShowCommandPopup("FEATURELOCK", COMMAND_SERVER.COMMING_SOON);
                return;
            }
            // The old tab is deselected before the new one is selected, so clicking the current
            // tab again still leaves it selected.
            NonTab(currentTab);
            SelectTab(tabElement);
            currentTab = tabElement;
        }

        private void SelectTab(TabElement tab)
        {
            tab.content.SetActive(true);
            tab.tab.sprite = selectImage;
            tab.tabName.color = selectColor;
            tab.tab.SetNativeSize();
        }

        private void NonTab(TabElement tab)
        {
            tab.content.SetActive(false);
            tab.tab.sprite = nonImage;
            tab.tabName.color = nonColor;
            tab.tab.SetNativeSize();
        }
    }
}
