/*
 * Lets the player choose which of 20 pay lines to bet on. AddLineItem builds the 20 toggle buttons
 * once, with ids 1 to 20. OnEnable restores the selection from ViewManager when
 * MenuManager.IsPlayReal is true, and otherwise marks all 20 active. Single clicks and the preset
 * buttons keep listSelectedLines, _numberLine and the button visuals in step, and report the count
 * to MenuManager. The id list reaches NormalGameManager as a string only in OnClickClose and in
 * the real-play branch of OnEnable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    public class SelectLinesManager : BSingleton<SelectLinesManager>
    {
        public GameObject PanelContent;
        public LineObject PrefabBtn;
        public string strListSelectedLines;
        public Sprite[] ListImageLineActive;
        public Sprite[] ListImageLineInActive;

        public Button BtnAll;
        public Button BtnChan;
        public Button BtnLe;
        public Button BtnCancel;
        public Button BtnClose;
        public ViewManager ViewManager;
        /// <summary>
        /// Index i holds the button whose id is i + 1; OnEnable maps a selected line number back
        /// with line - 1.
        /// </summary>
        private LineObject[] listLineObject = new LineObject[20];
        public List<int> listSelectedLines = new List<int>();

        private int _numberLine = 0;


        private void Start()
        {
            BtnAll.onClick.AddListener(OnClickAll);
            BtnChan.onClick.AddListener(OnClickChan);
            BtnLe.onClick.AddListener(OnClickLe);
            BtnCancel.onClick.AddListener(OnClickCancel);
            BtnClose.onClick.AddListener(OnClickClose);

        }

        private void OnEnable()
        {
            // The buttons are built only on the first enable; later enables reuse them.
            if (listLineObject[0] == null)
            {
                AddLineItem();
            }
            if (MenuManager.IsPlayReal)
            {
                listSelectedLines = this.ViewManager.LastLines;
                _numberLine = this.ViewManager.LastLines.Count;
                strListSelectedLines = this.ViewManager.StrLastLines;
                NormalGameManager.Instance.ListLines = strListSelectedLines;

                // Every button is cleared first so that lines outside the stored selection don't
                // stay lit. With LastLines [1, 5], only buttons 0 and 4 end up active.
                for (int j = 0; j < 20; j++)
                {
                    listLineObject[j].InActive();
                }
                for (int i = 0; i < _numberLine; i++)
                {
                    int line = listSelectedLines[i];
                    listLineObject[line - 1].Active();
                }
            }
            else
            {
                // Play-try mode shows all 20 lines as active but does not change
                // listSelectedLines.
                _numberLine = 20;
                for (int i = 0; i < _numberLine; i++)
                {
                    listLineObject[i].Active();
                }
            }
        }

        public void AddLineItem()
        {
            RectTransform rect = PanelContent.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, rect.sizeDelta.y);
            for (int j = 0; j < 20; j++)
            {
                listLineObject[j] = Instantiate(PrefabBtn);
                listLineObject[j].transform.SetParent(rect);
                listLineObject[j].transform.localScale = Vector3.one;
                listLineObject[j].lineImage.sprite = ListImageLineInActive[j];
                listLineObject[j].id = j + 1;
                // The lambda does not capture j; OnClickOneLine finds the clicked button through
                // the event system instead.
                listLineObject[j].GetComponent<Button>().onClick.AddListener(() =>
                {
                    this.OnClickOneLine();
                });
            }
        }

        /// <summary>
        /// Toggles whichever button the event system reports as selected, updating the count and
        /// the id list together. Any single click makes all four preset buttons clickable again,
        /// because the selection may no longer match a preset.
        /// </summary>
        public void OnClickOneLine()
        {
            SoundManager.Instance.Sound_Select_Line.Play();
            GameObject obj = SlotManager<VQRNewManager>.Instance.EventSys.currentSelectedGameObject;
            var lineObj = obj.GetComponent<LineObject>();
            if (lineObj.isActive)
            {
                lineObj.InActive();
                _numberLine--;

                listSelectedLines.Remove(lineObj.id);
            }
            else
            {
                lineObj.Active();
                _numberLine++;

                listSelectedLines.Add(lineObj.id);
            }

            MenuManager.Instance.SetNumberLine(_numberLine);

            BtnAll.interactable = true;
            BtnChan.interactable = true;
            BtnLe.interactable = true;
            BtnCancel.interactable = true;
        }

        public void OnClickAll()
        {
            SoundManager.Instance.Sound_Select_Line.Play();
            listSelectedLines.Clear();
            for (int i = 0; i < 20; i++)
            {
                listLineObject[i].Active();
                listSelectedLines.Add(listLineObject[i].id);
            }
            _numberLine = 20;
            MenuManager.Instance.SetNumberLine(_numberLine);

            BtnAll.interactable = false;
            BtnChan.interactable = true;
            BtnLe.interactable = true;
            BtnCancel.interactable = true;
        }

        /// <summary>
        /// Selects the even ids 2, 4, ... 20 and clears the odd ones, so the count is set to 10.
        /// Its own button stays disabled while this preset is in effect. OnClickLe does the same
        /// for the odd ids 1, 3, ... 19.
        /// </summary>
        public void OnClickChan()
        {
            SoundManager.Instance.Sound_Select_Line.Play();
            listSelectedLines.Clear();
            for (int i = 0; i < 20; i++)
            {
                if (listLineObject[i].id % 2 == 0)
                {
                    listLineObject[i].Active();

                    listSelectedLines.Add(listLineObject[i].id);
                }
                else
                {
                    listLineObject[i].InActive();
                }
            }
            _numberLine = 10;
            MenuManager.Instance.SetNumberLine(_numberLine);

            BtnAll.interactable = true;
            BtnChan.interactable = false;
            BtnLe.interactable = true;
            BtnCancel.interactable = true;
        }

        public void OnClickLe()
        {
            SoundManager.Instance.Sound_Select_Line.Play();
            listSelectedLines.Clear();
            for (int i = 0; i < 20; i++)
            {
                if (listLineObject[i].id % 2 != 0)
                {
                    listLineObject[i].Active();

                    listSelectedLines.Add(listLineObject[i].id);
                }
                else
                {
                    listLineObject[i].InActive();
                }
            }
            _numberLine = 10;
            MenuManager.Instance.SetNumberLine(_numberLine);

            BtnAll.interactable = true;
            BtnChan.interactable = true;
            BtnLe.interactable = false;
            BtnCancel.interactable = true;
        }

        public void OnClickCancel()
        {
            SoundManager.Instance.Sound_Select_Line.Play();
            for (int i = 0; i < 20; i++)
            {
                listLineObject[i].InActive();
            }
            listSelectedLines.Clear();
            _numberLine = 0;
            MenuManager.Instance.SetNumberLine(_numberLine);

            BtnAll.interactable = true;
            BtnChan.interactable = true;
            BtnLe.interactable = true;
            BtnCancel.interactable = false;
        }

        /// <summary>
        /// Converts the selected ids with Utils.ConvertToString and stores them in
        /// NormalGameManager.ListLines before hiding the panel.
        /// </summary>
        public void OnClickClose()
        {
            strListSelectedLines = Utils.ConvertToString(listSelectedLines);
            NormalGameManager.Instance.ListLines = strListSelectedLines;

            BtnAll.interactable = true;
            BtnChan.interactable = true;
            BtnLe.interactable = true;
            BtnCancel.interactable = true;
            gameObject.SetActive(false);
        }
    }

}
